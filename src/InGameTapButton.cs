/*
 * Tapping this button toggles the in-game menu on its parent's ShowInGameMenu, which it looks up
 * once in Start and logs when missing.
 */
using UnityEngine;

public class InGameTapButton : MonoBehaviour {
	private ShowInGameMenu showMenu;
	
	void Start () {
		Transform p = transform.parent;
		if (p == null)
		{
			Debug.Log("Parent not found for " + name);
			return;
		}
		
		showMenu = p.GetComponent<ShowInGameMenu>();
		if (showMenu == null)
			Debug.Log("Component ShowInGameMenu not found for " + p.name);
	}

	void OnClick() {
		if (showMenu)
			showMenu.DisplayInGameMenu();
		else
			Debug.Log("Component ShowInGameMenu not found for " + name);
	}	
}
