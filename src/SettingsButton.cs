/*
 * On click, sends ShowMenu(false) and ShowSettings(true) to this object and its ancestors.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour {
	
	void OnClick()
	{
		SendMessageUpwards("ShowMenu",false);
		SendMessageUpwards("ShowSettings",true);
	}
}
