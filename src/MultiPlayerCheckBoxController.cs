/*
 * When its checkbox turns on, sends this GameObject's name to the target's SetCheckBoxResponse;
 * turning it off sends nothing.
 */
using UnityEngine;

public class MultiPlayerCheckBoxController : MonoBehaviour {
	
	//Checkbox object's property dependecy
	public Transform target;
	
	
	void OnActivate (bool isActive) 
	{
		if (target == null)
		{
			Debug.Log ("Target transform not assigned for " + name);
			return;
		}
		
		
		
		if (isActive)
		{
			target.SendMessage("SetCheckBoxResponse", name);
		}
	}
	
}
