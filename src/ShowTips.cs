/*
 * Shows a message on the Label child and clears it after ten seconds unless another tip has
 * replaced it; it does nothing when the label is missing or tips are turned off.
 */
using UnityEngine;
using System.Collections;

public class ShowTips : MonoBehaviour {
	private Transform lbl;
	private UILabel lblScript;
	
	void Start() {
		lbl = transform.FindChild("Label");
		if (lbl == null) {
			Debug.Log("Child Label not found for " + name);
		} else {
			lblScript = lbl.GetComponent<UILabel>();
			if (lblScript != null)
				lblScript.text = string.Empty;
		}
	}
	
	public void DisplayTip(string message, bool show) {
		// With tips off, even a hide call returns early, so a visible tip is left for its timer to
		// clear.
		if (lblScript == null || GameManager.Inst.GameTipOn == false)
			return;
		
		if (show) {
			lblScript.text = message;
			// Each show starts its own timer, which clears only its own tip.
			StartCoroutine(HideTip(message));
		} else
			lblScript.text = string.Empty;
	}
	
	private IEnumerator HideTip(string message) {
		yield return new WaitForSeconds(10);
		if (lblScript.text == message)
			lblScript.text = string.Empty;
	}
}
