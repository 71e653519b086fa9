/*
 * Loads the saved "musicOn" preference into the checkbox and forwards later toggles to
 * GameManager.MusicOn.
 */
using UnityEngine;

public class MusicCheckBox : MonoBehaviour 
{
	private bool savedValueChecked;
	
	
	void Start()
	{
		UICheckbox particularCheckBox = gameObject.GetComponent<UICheckbox>();
		
		if (particularCheckBox == null)
			return;
		
		string state = string.Empty;
		
		if (PlayerPrefs.HasKey("musicOn"))
		{
			
			state = PlayerPrefs.GetString("musicOn");
		}
		
		if (state == bool.TrueString)
		{
			particularCheckBox.isChecked = true;
		} 
		else
		{
			particularCheckBox.isChecked = false;
		}
		savedValueChecked = true;
		
	}
	
	
	void OnActivate (bool isActive) 
	{
		// Toggles are ignored until Start has applied the saved state, which never happens without
		// a UICheckbox.
		if (!savedValueChecked)
			return;
		GameManager.Inst.MusicOn = isActive;
		
	}
}
