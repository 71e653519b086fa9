/*
 * On click, sends ShowMenu true, then ShowSinglePlayer false, up the hierarchy.
 */
using UnityEngine;
public class SinglePlayerBack : MonoBehaviour {
	void OnClick () {
		SendMessageUpwards("ShowMenu",true);
		SendMessageUpwards("ShowSinglePlayer",false);
	}
}
