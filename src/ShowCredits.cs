/*
 * After a quarter-second delay, tweens this object over one second to movePositions[1] when shown,
 * or movePositions[0] when hidden.
 */
using UnityEngine;
using System.Collections;
public class ShowCredits : MonoBehaviour {
	public Vector3[] movePositions;
	public void LoadCreditPanel (bool sh) {
		StartCoroutine(DisplayCredits(sh));
	}
	IEnumerator DisplayCredits(bool show) {
		yield return new WaitForSeconds(.25f);
		if(show) {
			TweenPosition.Begin(gameObject,1f,movePositions[1]);
		}else {
			TweenPosition.Begin(gameObject,1f,movePositions[0]);
		}
	}
}
