/*
 * Tapping opens the Learn panel, which is found by name and hidden at startup, toggles the
 * parent's in-game menu, and then marks the menu as touched.
 */
using UnityEngine;
using System.Collections;

public class InGameTutorialButton : MonoBehaviour {
	private GameObject learn;
	private ShowInGameMenu showMenu;
	
	void Start () {
		// Disable "Learn" on startup, in case it is left active
		learn = GameObject.Find("Learn");
		if (learn == null)
			Debug.Log("Object Learn not found " + name);
		else
			learn.SetActive(false);
		
		Transform p = transform.parent;
		if (p == null) {
			Debug.Log("Parent not found for " + name);
			return;
		}
		
		showMenu = p.GetComponent<ShowInGameMenu>();
		if (showMenu == null)
			Debug.Log("Component ShowInGameMenu not found for " + p.name);	
	}	

	void OnClick() {
		if (learn != null)
			learn.SetActive(true);
		
		if (showMenu)
			showMenu.DisplayInGameMenu();
		else
			Debug.Log("Component ShowInGameMenu not found for " + name);
		
		// Sets the touched flag again after half a second, the same delay ShowInGameMenu waits
		// before clearing it when the menu closes; LearnCloseButton clears it later.
		StartCoroutine(SetInGameOpen());
	}
	
	private IEnumerator SetInGameOpen() {
		yield return new WaitForSeconds(.5f);
		
		GameManager.Inst.InGameMenuTouched = true;
	}



}
