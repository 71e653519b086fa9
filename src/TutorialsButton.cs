/*
 * On click, sends ShowMenu false, then ShowTutorials true, up the hierarchy.
 */
using UnityEngine;
public class TutorialsButton : MonoBehaviour {
	void OnClick () {
		SendMessageUpwards("ShowMenu",false);
		SendMessageUpwards("ShowTutorials",true);
	}
}
