/*
 * On click, sends ShowMenu(false) and ShowMultiPlayer(true) to this object and its ancestors.
 */
using UnityEngine;

public class MultiPlayerButton : MonoBehaviour {
	
	void OnClick()
	{
		SendMessageUpwards("ShowMenu",false);
		SendMessageUpwards("ShowMultiPlayer",true);
	}
}
