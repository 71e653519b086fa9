/*
 * Sends ShowMenu false, sets single-player state, then sends ShowSinglePlayer true.
 */
using UnityEngine;
public class SinglePlayerButton : MonoBehaviour {
	void OnClick () {
		SendMessageUpwards("ShowMenu",false);
		GameManager.Inst.State = GameState.single;
		SendMessageUpwards("ShowSinglePlayer",true);
	}
}
