/*
 * On click, clears the assigned AddPlayerButton's state, then sends ShowMenu(true) and
 * ShowMultiPlayer(false) to this object and its ancestors.
 */
using UnityEngine;

public class MultiPlayerBack : MonoBehaviour {
	
	public GameObject addPlayer;
	// Use this for initialization
	void Start () {
		if (addPlayer == null)
		{
			Debug.Log ("Add player object not assigned");
		}
	}
	
	
	void OnClick()
	{
		if(addPlayer != null)
		{
			addPlayer.GetComponent<AddPlayerButton>().CleanUp ();
		}
		
		SendMessageUpwards("ShowMenu",true);
		SendMessageUpwards("ShowMultiPlayer",false);
	}
}
