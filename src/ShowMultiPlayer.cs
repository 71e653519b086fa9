/*
 * After a quarter-second delay, tweens this panel over two seconds to movePositions[1] when shown,
 * or movePositions[0] when hidden. The first load after Start also presets the referenced
 * UICheckbox to start checked.
 */
using UnityEngine;
using System.Collections;
public class ShowMultiPlayer : MonoBehaviour {
	public Vector3[] movePositions;
	public GameObject twoPlayersCheckBox;
	private bool twoPlayerSetting;
	// Use this for initialization
	void Start () {
		twoPlayerSetting = true;
		if(twoPlayersCheckBox == null) {
			Debug.Log("Two player check box not assigned");
		}
	}
	public void LoadMultiPlayerPanel (bool sh) {
		if(twoPlayerSetting) {
			if(twoPlayersCheckBox != null) {
				twoPlayersCheckBox.GetComponent<UICheckbox>().startsChecked = true;
				// Cleared only when the box exists, so a missing box keeps the preset pending.
				twoPlayerSetting = false;
			}
		}
		StartCoroutine(DisplayMultiPlayer(sh));
	}
	IEnumerator DisplayMultiPlayer(bool show) {
		yield return new WaitForSeconds(.25f);
		if(show) {
			TweenPosition.Begin(gameObject,2f,movePositions[1]);
		}else {
			TweenPosition.Begin(gameObject,2f,movePositions[0]);
		}
	}
}
