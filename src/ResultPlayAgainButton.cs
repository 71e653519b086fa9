/*
 * Play again restores the time scale, resets saved data, records completion, destroys the
 * GameManager object and loads the Menu scene.
 */
using UnityEngine;

public class ResultPlayAgainButton : MonoBehaviour {
	private Utility ut;
	
	// Use this for initialization
	void Start () {
		ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
	}
	
	void OnClick() {
		GameManager.Inst.PlayButtonSound();
		
		// Time scale is global and carries over into the loaded scene.
		Time.timeScale = 1f;
				
		ut.RetriveAndResetSavedData();
		
		PlayerPrefs.SetString("GameCompleted", "yes");

		// just in case
		Destroy(GameObject.Find("GameManager"));
		Application.LoadLevel("Menu");
	}		
	
}
