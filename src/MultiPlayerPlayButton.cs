/*
 * Local multiplayer play button: it keeps the theme picked through checkbox messages and shows a
 * timed error until players are added. Once they are, it saves the theme and settings, shows a
 * loading label and calls GameManager.Play.
 */
using UnityEngine;
using System.Collections;

public class MultiPlayerPlayButton : MonoBehaviour {
	
	public GameObject err;
	
	public Transform loading;
	private UILabel loadingLabel;
	
	private string theme;
	
	private UILabel errorLabel;
	
	void Start()
	{
		theme = "LivingRoom";//default to Living Room
		
		if (loading == null)
		{
			Debug.Log("Loading game object not assigned");
		}
		else
		{
			
			loadingLabel = loading.GetComponent<UILabel>();
		}
		
		if (err == null)
		{
			
			Debug.Log("Error object not assigned");
		}
		else
		{
			errorLabel = err.GetComponent<UILabel>();
		}
	}
	
	public void SetCheckBoxResponse(string th)
	{
		// Unknown names are ignored, so the theme keeps its previous value, which is LivingRoom
		// after Start.
		if (th == "LivingRoom" ||
			th == "CoffeeShop" ||
			th == "Wilderness")
		theme = th;
	}

	
	void OnClick()
	{
		if ( ! GameManager.Inst.MultiPlayersDataAdded)
		{
			errorLabel.text = "Add player(s) to play";
			// Clears the error after 2.5 seconds; each repeated click starts another timer.
			StartCoroutine(ResetErrorMessage(2.5f));
			return;
		}
		GameManager.Inst.LevelToPlay = theme;
		
		
		PlayerPrefs.SetString("Theme", theme);
		
		GameManager.Inst.SaveInitialLocalMultiPlayerSettings();
		
		loading.gameObject.SetActive(true);
		if (loadingLabel != null)
		{
			loadingLabel.text = "Loading...";
		}
		
		GameManager.Inst.Play();
	}
	
	private IEnumerator ResetErrorMessage(float secs)
	{
		yield return new WaitForSeconds(secs);
		errorLabel.text = string.Empty;
	}
}
