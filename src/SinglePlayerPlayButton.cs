/*
 * Checks a typed player name and, when accepted, stores the chosen theme, team and name in
 * PlayerPrefs and GameManager, then starts play. Start resolves the labels, sets defaults and
 * prefills the name from PlayerPrefs. SetCheckBoxResponse changes team or theme before a click,
 * and OnClick reads the name label, showing errors that ResetError clears later.
 */
using UnityEngine;
using System.Collections;
public class SinglePlayerPlayButton : MonoBehaviour {
	string playerName;
	public Transform nameInput;
	public Transform err;
	public Transform loading;
	private UILabel loadingLabel;
	private UILabel nameLabel;
	private UILabel errLabel;
	private string team;
	private string theme;
	private Utility ut;
	void Start () {
		if(loading == null) {
			Debug.Log("Loading game object not assigned");
		}else {
			loadingLabel = loading.GetComponent<UILabel>();	
		}
		if(nameInput == null) {
			Debug.Log("Name input object not assigned");
		}else {
			nameLabel = nameInput.FindChild("Label").GetComponent<UILabel>();
			if(nameLabel == null) {
				Debug.Log("name lable not found");
			}
		}
		if(err == null) {
			Debug.Log("Error object not assigned");
		}else {
			errLabel = err.GetComponent<UILabel>();
			if(errLabel == null) {
				Debug.Log("Error lable not found");
			}
		}
		// default settings
		theme = "LivingRoom";
		team = "Blue";
		playerName = string.Empty;
		if(PlayerPrefs.HasKey("PlayerName")) {
			playerName = PlayerPrefs.GetString("PlayerName");
			if(playerName != string.Empty) {
				if(nameLabel != null) {
					nameLabel.text = playerName;
				}
			}
		}
		ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
	}
	void OnClick () {
		playerName = nameLabel.text;
		// A name made only of whitespace fails like an empty one; for example, "  \t" strips to an
		// empty string.
		if(playerName == string.Empty || JustSpace(playerName) == true) {
			errLabel.text = "Type a name";
			StartCoroutine(ResetError());
			return;
		}
		// Play goes ahead only when ValidCompPlayerName returns false; a true result is reported
		// as a taken name.
		if(ut.ValidCompPlayerName(playerName) == false) {
			
			GameManager.Inst.LevelToPlay = theme;
			
			PlayerPrefs.SetString("Theme",theme);
			
			GameManager.Inst.LocalPlayerColor = ut.GetColorFromString(team);
			PlayerPrefs.SetString("PlayerTeam",team);
			PlayerPrefs.SetString("PlayerName",playerName);
			loading.gameObject.SetActive(true);
			if(loadingLabel != null) {
				loadingLabel.text = "Loading...";
			}
			GameManager.Inst.LocalPlayerName = playerName;
			GameManager.Inst.Play();
		}else {
			errLabel.text = "Name taken, type another";
			playerName = string.Empty;
			nameLabel.text = string.Empty;
			StartCoroutine(ResetError());
		}
	}
	/// <summary>
	/// Strips spaces, newlines, carriage returns and tabs, and returns true if nothing remains.
	/// </summary>
	bool JustSpace(string name) {
		name = name.Replace(" ",string.Empty);
		name = name.Replace("\n",string.Empty);
		name = name.Replace("\r",string.Empty);
		name = name.Replace("\t",string.Empty);
		if(name == string.Empty) {
			return true;
		}
		return false;
	}
	IEnumerator ResetError () {
		// Each call clears the error on its own three-second timer, so an earlier timer can clear
		// a newer message.
		yield return new WaitForSeconds(3f);
		errLabel.text = string.Empty;
	}
	public void SetCheckBoxResponse(string th) {
		// The team and theme strings do not overlap, so a call changes at most one of them, and an
		// unknown string changes neither.
		if(th == "Blue" || th == "Red" || th == "Green" || th == "Yellow") {
			team = th;
		}
		if(th == "LivingRoom" || th == "CoffeeShop" || th == "Wilderness") {
			theme = th;
		}
	}
}
