/*
 * When checked, switches the game to local four-player mode. On every activation change it also
 * asks the AddPlayerButton to rebuild its team list.
 */
using UnityEngine;

public class FourPlayersCheckBox : MonoBehaviour
{
    public GameObject addPlayerButton;

    void Start()
    {
        if (addPlayerButton == null)
        {
            Debug.Log("Add player button not assigned");
        }
    }

    void OnActivate(bool isActive)
    {
        if (isActive)
        {
            GameManager.Inst.State = GameState.localFourPlayer;
        }

        // update the team list to be displayed
        if (addPlayerButton != null)
        {
            addPlayerButton.GetComponent<AddPlayerButton>().UpdateTeamsList();
        }
    }
}
