/*
 * Shows or hides a tap hint made of the Hand, Label and BackGround children, all hidden at
 * startup, and for a shown hint places and rotates the hand by the pawn colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class TapPawn : MonoBehaviour {
	private Transform hnd;
	private Transform lbl;
	private Transform bg;
	
	private static Dictionary<string, int> bx;
	
	// Use this for initialization
	void Start () {
		// Get Hand child:
		hnd = transform.FindChild("Hand");
		if (hnd == null) 
			Debug.Log("Child Hand not found in " + name);
		else
			hnd.gameObject.SetActive(false);
		
		// Get Label child:
		lbl = transform.FindChild("Label");
		if (lbl == null) 
			Debug.Log("Child Label not found in " + name);
		else
			lbl.gameObject.SetActive(false);		
		
		// Get BackGround child:
		bg = transform.FindChild("BackGround");
		if (bg == null) 
			Debug.Log("child BackGround not found in " + name);
		else
			bg.gameObject.SetActive(false);		
	}
	

	public void ShowTapPawnTip(string clr, bool show) {
		// bail if any object is null
		if (lbl == null || hnd == null || bg == null)
			return;
		
		// set active/inactive;
		hnd.gameObject.SetActive(show);
		lbl.gameObject.SetActive(show);
		bg.gameObject.SetActive(show);

		// move hand
		if (show) {
			// The hand points at a corner for each colour; for example, Blue sits at (-50,150)
			// rotated 45 degrees, and an unmatched colour leaves the hand where it last was.
			switch(clr) {
				case "Blue":
					// upper left
					hnd.localPosition = new Vector3(-50,150,0);
					hnd.localRotation = Quaternion.Euler(0,0,45);
					break;
				case "Red":
					// Lower left
					hnd.localPosition = new Vector3(-50,-150,0);
					hnd.localRotation = Quaternion.Euler(0, 0, 135);
					break;
				case "Yellow":
					// Upper right
					hnd.localPosition = new Vector3(50,150,0);
					hnd.localRotation = Quaternion.Euler(0, 0, -45);
					break;
				
				case "Green":
					// Lower right
					hnd.localPosition = new Vector3(70,-150,0);
					hnd.localRotation = Quaternion.Euler(0, 0, 225);
					break;
			}
		}
	}
}
