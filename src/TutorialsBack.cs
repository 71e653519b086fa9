/*
 * On click, sends ShowMenu true, then ShowTutorials false, up the hierarchy.
 */
using UnityEngine;
public class TutorialsBack : MonoBehaviour {
	void OnClick () {
		SendMessageUpwards("ShowMenu",true);
		SendMessageUpwards("ShowTutorials",false);
	}
}
