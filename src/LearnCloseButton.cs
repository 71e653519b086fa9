/*
 * Hides a parent named Learn, plays the button sound and clears GameManager's menu-touched flag.
 */
using UnityEngine;

public class LearnCloseButton : MonoBehaviour {
	
	void OnClick() {
		if (transform.parent.name == "Learn")
			transform.parent.gameObject.SetActive(false);
		
		GameManager.Inst.PlayButtonSound();
		
		// allow ingame menu actions
		GameManager.Inst.InGameMenuTouched = false;
	}	
}
