/*
 * After a quarter-second delay, tweens this object over one second to movePositions[1] when shown,
 * or movePositions[0] when hidden.
 */
using UnityEngine;
using System.Collections;
public class ShowResume : MonoBehaviour {
	public Vector3[] movePositions;
	public void LoadResumePanel (bool sh) {
		StartCoroutine(DisplayResume(sh));
	}
	IEnumerator DisplayResume(bool show) {
		yield return new WaitForSeconds(.25f);
		if(show) {
			TweenPosition.Begin(gameObject,1f,movePositions[1]);
		}else {
			TweenPosition.Begin(gameObject,1f,movePositions[0]);
		}
	}
}
