/*
 * After a quarter-second delay, tweens this object over two seconds to movePositions[1] when
 * shown, or movePositions[0] when hidden.
 */
using UnityEngine;
using System.Collections;
public class ShowSettings : MonoBehaviour {
	public Vector3[] movePositions;
	public void LoadSettingsPanel (bool sh) {
		StartCoroutine(DisplaySettings(sh));
	}
	IEnumerator DisplaySettings(bool show) {
		yield return new WaitForSeconds(.25f);
		if(show) {
			TweenPosition.Begin(gameObject,2f,movePositions[1]);
		}else {
			TweenPosition.Begin(gameObject,2f,movePositions[0]);
		}
	}
}
