/*
 * On click, resumes the game through GameManager, sends ShowResume(false) up the parent chain, and
 * shows the loading object with "Loading..." when it is assigned.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {
	
	public Transform loading;
	private UILabel loadingLabel;
	
	void Start()
	{
		
		if (loading == null)
		{
			Debug.Log("Loading game object not assigned");
		}
		else
		{
			
			loadingLabel = loading.GetComponent<UILabel>();
		}
	}
	
	void OnClick()
	{		
		GameManager.Inst.ResumeGame();		
		SendMessageUpwards("ShowResume", false);
		if (loading != null)
		{
			loading.gameObject.SetActive(true);
		}
		
		if (loadingLabel != null)
		{
			loadingLabel.text = "Loading...";
		}
	}
}
