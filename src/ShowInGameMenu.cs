using UnityEngine;
using System.Collections;

/// <summary>
/// Sliding menu; its button children call DisplayInGameMenu, and each call toggles between shown
/// and hidden.
/// </summary>
public class ShowInGameMenu : MonoBehaviour {
	public AudioClip swipe;
	private Vector3 startPosition;
	private Vector3 showPosition;
	private bool show;
	private Utility ut;
	
	// Use this for initialization
	void Start () {
		ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
		
		show = false;
		startPosition = transform.localPosition;
		showPosition = startPosition;
		
		// move position so button's can be seen (by the amount of children)
		showPosition.x -= (100 * transform.childCount);
	}	

	public void DisplayInGameMenu() {
		// Toggle bool on/off
		show = !show;
		if (show) {
			if (swipe != null)
				ut.PlayAudioClip(swipe, Vector3.zero, 2f);
			
			// Set before the tween so taps on the board are ignored while the menu is open.
			GameManager.Inst.InGameMenuTouched = true;
			
			TweenPosition.Begin(gameObject, .5f, showPosition);
		}
		else {
			// Hiding waits 0.5s, the length of a slide, so a repeated tap doesn't start
			// overlapping tweens.
			StartCoroutine(SetInGameMenuTouch());	
		}
	}
	
	private IEnumerator SetInGameMenuTouch() {
		yield return new WaitForSeconds(.5f);
		// A tap that showed the menu again meanwhile keeps it open.
		if (show)
			yield break;
		
		if (swipe != null)
			ut.PlayAudioClip(swipe, Vector3.zero, 2f);
		
		// move back
		TweenPosition.Begin(gameObject, .5f, startPosition);
		
		// Cleared when the return tween starts, not when it ends.
		GameManager.Inst.InGameMenuTouched = false;
	}
}
