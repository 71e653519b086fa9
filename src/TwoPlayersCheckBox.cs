/*
 * Sets local two-player state only when checked; unchecking changes nothing.
 */
using UnityEngine;
public class TwoPlayersCheckBox : MonoBehaviour {
	void OnActivate(bool isActive) {
		if(isActive) {
			GameManager.Inst.State = GameState.localTwoPlayer;
		}
	}
}
