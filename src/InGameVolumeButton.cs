/*
 * Tapping flips GameManager's SoundOn setting, swaps the Background sprite between the on and off
 * icons, and toggles the parent's in-game menu.
 */
using UnityEngine;

public class InGameVolumeButton : MonoBehaviour {
	private UISprite bgSprite;
	private ShowInGameMenu showMenu;
	
	// Use this for initialization
	void Start () {
		Transform bg = transform.FindChild("Background");
		if (bg == null) {
			Debug.Log("No Background found for " + name);
		} else {
			// The icon is set from the current SoundOn value at startup, so it matches the stored
			// state before any tap.
			bgSprite = bg.GetComponent<UISprite>();
			
			if (bgSprite == null)
				Debug.Log("Component UISprite not found for " + name + " Background");
			else
				if (GameManager.Inst.SoundOn)
					bgSprite.spriteName = "Volume";
				else
					bgSprite.spriteName = "volumeOff";
		}
		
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
		// Toggle SoundOn:
		GameManager.Inst.SoundOn = !GameManager.Inst.SoundOn;
		
		// OnClick reuses bgSprite from Start, so it relies on the Background child and its
		// UISprite having been found there.
		if (GameManager.Inst.SoundOn)
			bgSprite.spriteName = "Volume";
		else
			bgSprite.spriteName = "volumeOff";
		
		if (showMenu)
			showMenu.DisplayInGameMenu();
		else
			Debug.Log("Component ShowInGameMenu not found for " + name);
	}


}
