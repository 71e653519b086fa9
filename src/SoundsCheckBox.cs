using UnityEngine;
/// <summary>
/// Loads the saved sound setting into the checkbox and forwards later toggles to the game manager.
/// </summary>
public class SoundsCheckBox : MonoBehaviour {
	// this is to over come the garbage data send at first activation 
	private bool savedValueChecked;
	// Use this for initialization
	void Start () {
		
		UICheckbox box = gameObject.GetComponent<UICheckbox>();
		
		if(box == null) {
			return;
		}
		
		string check = string.Empty;
		if(PlayerPrefs.HasKey("soundOn")) {
			check = PlayerPrefs.GetString("soundOn");
		}
		
		// Only the exact text "True" ticks the box; a missing key or any other text leaves it off.
		if(check == bool.TrueString) {
			box.isChecked = true;
		}else {
			box.isChecked = false;	
		}
		
		savedValueChecked = true;

	}

	void OnActivate(bool isActive) {
		// send garbage at first try
		if(savedValueChecked == false) {
			return;
		}

		GameManager.Inst.SoundOn = isActive;
	}
}
