/*
 * Loads the saved "naijaSoundOn" preference into the checkbox and forwards later toggles to
 * GameManager.NaijaSoundOn.
 */
using UnityEngine;

public class NaijaSoundsCheckBox : MonoBehaviour 
{
	private bool savedValueChecked;
	void Start()
	{		
		UICheckbox particularCheckBox = gameObject.GetComponent<UICheckbox>();
		
		if (particularCheckBox == null)
			return;
		
		string state = string.Empty;
		
		if (PlayerPrefs.HasKey("naijaSoundOn"))
		{
			
			state = PlayerPrefs.GetString("naijaSoundOn");
		}
		
		// A missing key or any stored value other than bool.TrueString ("True") leaves the box
		// unchecked.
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
		if (!savedValueChecked)
			return;
		GameManager.Inst.NaijaSoundOn = isActive;
		
	}
}
