/*
 * On click, resets saved data through Utility, marks GameCompleted as yes, clears both resume
 * flags, calls StartNew on BouncingBall's BallBounce and sends ShowResume false upward.
 */
using UnityEngine;
public class StartNewButton : MonoBehaviour {
	private Utility ut;
	// Use this for initialization
	void Start () {
		ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
	}
	void OnClick () {
		ut.RetriveAndResetSavedData();
		
		// new game condition
		PlayerPrefs.SetString("GameCompleted","yes");
		
		GameManager.Inst.Resume_Game = false;
		GameManager.Inst.Resumed_Game = false;
		
		// to stop moving
		GameObject ball = GameObject.Find("BouncingBall");
		if(ball != null)
			ball.GetComponent<BallBounce>().StartNew();
		else
			Debug.Log("Bounceing Ball object not found");
		
		SendMessageUpwards("ShowResume",false);
		
	}
}
