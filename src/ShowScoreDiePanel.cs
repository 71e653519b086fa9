/*
 * Slides the panel over half a second between its starting local position and the public
 * showPosition, and toggles a TapHand child that is hidden at startup.
 */
using UnityEngine;

public class ShowScoreDiePanel : MonoBehaviour {
	public Vector3 showPosition;
	private Vector3 hidePosition;
	
	private Transform tp;
	
	// Use this for initialization
	void Start () {
		hidePosition = transform.localPosition;
	
		tp = transform.FindChild("TapHand");
		if (tp == null)
			Debug.Log("No TapHand child for " + name);
		else
			tp.gameObject.SetActive(false);
	}
	/// <summary>
	/// hidePosition is the position captured in Start, so ShowPanel(false) returns the panel there.
	/// </summary>
	public void ShowPanel(bool show) {	
			if (show)
				TweenPosition.Begin(gameObject, .5f, showPosition);
			else
				TweenPosition.Begin(gameObject, .5f, hidePosition);
		
	}
	
	public void ShowTapHand(bool show) {
		if (tp == null)
			Debug.Log("No tap hand found for " + name);
		else
			tp.gameObject.SetActive(show);
	}

}
