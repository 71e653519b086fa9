/*
 * Runs the menu's startup sequence and routes show requests to the individual panel scripts.
 * LoadMenu waits half a second, then ShowTitle starts the title panel's coroutine and, four
 * seconds later, shows the main menu. Each Show method finds a panel by its scene name, gets the
 * matching component and passes the bool to that component's Load method. A missing object or
 * component is only logged, and the call then does nothing else. GameObject.Find returns only
 * active objects, so a panel already deactivated by MenuSelection.Hide cannot be reached this way.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// All panels communicate with this, which calls panels* methods
/// </summary>

public class MenuSystem : MonoBehaviour 
{	
	/// <summary>
	/// Must be run through StartCoroutine; calling it directly only creates the iterator, and none
	/// of its body runs.
	/// </summary>
	public IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(0.5f);
        // Started by its string name, so renaming the ShowTitle method breaks this call without a
        // compile error.
        StartCoroutine("ShowTitle");
    }

    IEnumerator ShowTitle()
    {        
        GameObject goTP = GameObject.Find("TitlePanel");
        if (goTP != null)
        {
            ShowTitle compST = goTP.GetComponent<ShowTitle>();
            if (compST != null)
            {
                // The title coroutine is started on this MenuSystem, so it stops if this object is
                // disabled or destroyed.
                StartCoroutine(compST.LoadTitle());
            }
            else
            {
                Debug.Log("Component ShowTitle not found");
            }
        }
        else
        {
            Debug.Log("Game object TitlePanel not found");
        }
        // The wait happens even when the title panel or its component was missing, so the menu
        // still shows 0.5 + 4 = 4.5 seconds after LoadMenu starts.
        yield return new WaitForSeconds(4);
        this.ShowMenu(true);        
    }

	/// <summary>
	/// The bool is passed through unchanged; what true and false do is decided by
	/// ShowMenu.LoadMenuPanel.
	/// </summary>
	public void ShowMenu(bool sh)
    {
        GameObject goMP = GameObject.Find("MenuPanel");
        if (goMP != null)
        {
            ShowMenu compSM = goMP.GetComponent<ShowMenu>();
            if (compSM != null)
            {
                compSM.LoadMenuPanel(sh);
            }
            else
            {
                Debug.Log("Component ShowMenu not found");
            }
        }
        else
        {
            Debug.Log("Game object MenuPanel not found");
        }
    }

    public void ShowSinglePlayer(bool sh)
    {
        // The scene object must be named exactly SinglePlayerPanel; the same name is checked in
        // MenuSelection.MoveToDestination.
        GameObject goSPP = GameObject.Find("SinglePlayerPanel");
        if (goSPP != null)
        {
            ShowSinglePlayer compSP = goSPP.GetComponent<ShowSinglePlayer>();
            if (compSP != null)
            {
                compSP.LoadSinglePlayerPanel(sh);
            }
            else
            {
                Debug.Log("Component ShowSinglePlayer not found");
            }
        }
        else
        {
            Debug.Log("Game object SinglePlayerPanel not found");
        }
    }

    public void ShowMultiPlayer(bool sh)
    {
        GameObject goMPP = GameObject.Find("MultiPlayerPanel");
        if (goMPP != null)
        {
            ShowMultiPlayer compMP = goMPP.GetComponent<ShowMultiPlayer>();
            if (compMP != null)
            {
                compMP.LoadMultiPlayerPanel(sh);
            }
            else
            {
                Debug.Log("Component ShowMultiPlayer not found");
            }
        }
        else
        {
            Debug.Log("Game object MultiPlayerPanel not found");
        }
    }

    public void ShowSettings(bool sh)
    {
        GameObject goSP = GameObject.Find("SettingsPanel");
        if (goSP != null)
        {
            ShowSettings compSet = goSP.GetComponent<ShowSettings>();
            if (compSet != null)
            {
                compSet.LoadSettingsPanel(sh);
            }
            else
            {
                Debug.Log("Component ShowSettings not found");
            }
        }
        else
        {
            Debug.Log("Game object SettingsPanel not found");
        }
    }

    public void ShowTutorials(bool sh)
    {
        // The object is looked up as TutorialPanel, in the singular, while the component type is
        // ShowTutorials; both must match the scene exactly.
        GameObject goTP = GameObject.Find("TutorialPanel");
        if (goTP != null)
        {
            ShowTutorials compT = goTP.GetComponent<ShowTutorials>();
            if (compT != null)
            {
                compT.LoadTutorialsPanel(sh);
            }
            else
            {
                Debug.Log("Component ShowTutorials not found");
            }
        }
        else
        {
            Debug.Log("Game object TutorialPanel not found");
        }
    }

    public void ShowCredits(bool sh)
    {
        // Looked up as CreditPanel, in the singular, while the component type is ShowCredits.
        GameObject goSP = GameObject.Find("CreditPanel");
        if (goSP != null)
        {
            ShowCredits compC = goSP.GetComponent<ShowCredits>();
            if (compC != null)
            {
                compC.LoadCreditPanel(sh);
            }
            else
            {
                Debug.Log("Component ShowCredits not found");
            }
        }
        else
        {
            Debug.Log("Game object CreditPanel not found");
        }
    }

    public void ShowResume(bool sh)
    {
        // The same lookup-and-forward pattern as the other Show methods; a missing ResumePanel is
        // logged and ignored.
        GameObject goRP = GameObject.Find("ResumePanel");
        if (goRP != null)
        {
            ShowResume compR = goRP.GetComponent<ShowResume>();
            if (compR != null)
            {
                compR.LoadResumePanel(sh);
            }
            else
            {
                Debug.Log("Component ShowResume not found");
            }
        }
        else
        {
            Debug.Log("Game object ResumePanel not found");
        }
    }
}
