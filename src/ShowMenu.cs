/*
 * After a quarter-second delay, tweens this object over one second to movePositions[1] when shown,
 * otherwise to movePositions[2], so three entries are needed.
 */
using UnityEngine;
using System.Collections;
public class ShowMenu : MonoBehaviour {
	public Vector3[] movePositions;
	public void LoadMenuPanel (bool sh) {
		StartCoroutine(DisplayMenu(sh));
	}
	IEnumerator DisplayMenu(bool show) {
		yield return new WaitForSeconds(.25f);
		if(show) {
			TweenPosition.Begin(gameObject,1f,movePositions[1]);
		}else {
			TweenPosition.Begin(gameObject,1f,movePositions[2]);
		}
	}
}
