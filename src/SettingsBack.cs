/*
 * On click, sends ShowMenu(true) and ShowSettings(false) to this object and its ancestors.
 */
using UnityEngine;

public class SettingsBack : MonoBehaviour {
	
	void OnClick()
	{

		SendMessageUpwards("ShowMenu",true);
		SendMessageUpwards("ShowSettings",false);
	}
}
