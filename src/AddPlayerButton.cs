/*
 * Drives the name-entry screen for local multiplayer games. Each click checks the typed name
 * against the chosen player mode, registers the player with GameManager under the color taken from
 * the selected popup entry, and writes "name - team" into the next of four player labels. Start
 * copies the popup's full item list, and UpdateTeamsList narrows the choices after each addition:
 * in two-player games the second player is offered only the first player's opposing color, and in
 * four-player games only unchosen teams. numPlayersAdded picks the label slot and enforces the
 * player cap, while CleanUp restores the full list, the labels, the checkboxes and GameManager's
 * player data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddPlayerButton : MonoBehaviour
{
    public GameObject err;
    public GameObject twoPlayerChkBx;
    public GameObject fourPlayerChkBx;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public Transform nameInput;
    public Transform teamPopup;

    // items on team popup list
    List<string> teamList = new List<string>();
    // team list for player to choose, it will not contain teams that are already chosen
    // by prevoius players
    List<string> newList = new List<string>();

    /// <summary>
    /// Team entries already taken, in the order players were added. UpdateTeamsList removes these
    /// from the four-player choices, and CleanUp empties the list.
    /// </summary>
    List<string> selectedTeamList = new List<string>();

    UILabel errorLabel;
    UILabel nameLabel;
    UILabel player1Label;
    UILabel player2Label;
    UILabel player3Label;
    UILabel player4Label;
    /// <summary>
    /// Current popup entry, kept current by OnSelectionChange. Its text after the first eight
    /// characters is the team color name.
    /// </summary>
    string selectedTeam;
    /// <summary>
    /// Players added so far, from 0 to 4. It is also the index of the next label slot that
    /// DisplayPlayersList fills.
    /// </summary>
    int numPlayersAdded;
    Utility ut;

    void Start()
    {
        ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;

        numPlayersAdded = 0;
        selectedTeam = string.Empty;

        if (err == null)
        {
            Debug.Log("Error object not assigned");
        }
        else
        {
            errorLabel = err.GetComponent<UILabel>();
        }

        if (teamPopup == null)
        {
            Debug.Log("Team pop up list object not found");
        }
        else
        {
            UIPopupList popUpComponent = teamPopup.GetComponent<UIPopupList>();
            selectedTeam = popUpComponent.selection;
            // Copies the popup's items at start, so teamList keeps the full set even after
            // FillList replaces the popup's items, and CleanUp can restore it.
            teamList.AddRange(popUpComponent.items);
        }

        if (nameInput == null)
        {
            Debug.Log("NameInput object not found");
        }
        else
        {
            nameLabel = nameInput.FindChild("Label").GetComponent<UILabel>();
        }

        if (player1 == null)
        {
            Debug.Log("Player1 object not found");
        }
        else
        {
            player1Label = player1.GetComponent<UILabel>();
        }

        if (player2 == null)
        {
            Debug.Log("Player2 object not found");
        }
        else
        {
            player2Label = player2.GetComponent<UILabel>();
        }

        if (player3 == null)
        {
            Debug.Log("Player3 object not found");
        }
        else
        {
            player3Label = player3.GetComponent<UILabel>();
        }

        if (player4 == null)
        {
            Debug.Log("Player4 object not found");
        }
        else
        {
            player4Label = player4.GetComponent<UILabel>();
        }
    }


    /// <summary>
    /// Stores the chosen popup string, which the next OnClick and UpdateTeamsList read.
    /// </summary>
    void OnSelectionChange(string selected)
    {
        selectedTeam = selected;
    }

    IEnumerator ResetErrorMessage(float secs)
    {
        yield return new WaitForSeconds(secs);

        errorLabel.text = string.Empty;
    }

    /// <summary>
    /// Only the two local modes allow adding players. Any other state makes OnClick ask for a
    /// player count.
    /// </summary>
    bool IsStateValid()
    {
        if (GameManager.Inst.State == GameState.localTwoPlayer ||
            GameManager.Inst.State == GameState.localFourPlayer)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks run in this order: mode chosen, non-blank name, unused name, room left. Each failure
    /// shows a message that ResetErrorMessage clears after 2.5 or 4.5 seconds. Only the taken-name
    /// and capacity failures also clear the typed name.
    /// </summary>
    void OnClick()
    {
        // check state
        if (!IsStateValid())
        {
            errorLabel.text = "Select number of players";
            StartCoroutine(ResetErrorMessage(2.5f));
            return;
        }

        // check name

        if (nameLabel.text == string.Empty || 
            JustSpace(nameLabel.text))
        {
            errorLabel.text = "Type a name";
            StartCoroutine(ResetErrorMessage(2.5f));
            return;
        }

        if (NameTaken(nameLabel.text))
        {
            errorLabel.text = "Name taken, type another";
            StartCoroutine(ResetErrorMessage(2.5f));
            nameLabel.text = string.Empty;
            return;
        }

        // check number of players added
        if (numPlayersAdded == 2 && GameManager.Inst.State == GameState.localTwoPlayer)
        {
            // The click is refused once the mode's cap is reached: two players in a two-player
            // game, or four in a four-player game, checked next.
            errorLabel.text = "You cannot add more than two players in a two player game";
            StartCoroutine(ResetErrorMessage(4.5f));
            nameLabel.text = string.Empty;
            return;
        }

        if (numPlayersAdded == 4 && GameManager.Inst.State == GameState.localFourPlayer)
        {
            errorLabel.text = "You cannot add more than four players in a four player game";
            StartCoroutine(ResetErrorMessage(4.5f));
            nameLabel.text = string.Empty;
            return;
        }


        // constant value "Player: " in the label string
        string color = selectedTeam.Remove(0, 8);

        // add to list
        selectedTeamList.Add(selectedTeam);
        
        // Remove(0, 8) drops the first eight characters (the length of "Player: "), so an entry
        // "Player: X" gives "X" for the color lookup. The entry goes into selectedTeamList before
        // DisplayPlayersList runs, so the four-player rebuild already excludes it.
        Color playerColor = ut.GetColorFromString(color);
        // The player is registered first. DisplayPlayersList then reads nameLabel.text again for
        // the label before clearing it.
        GameManager.Inst.AddHumanPlayer(nameLabel.text, playerColor);

        DisplayPlayersList();
    }


    void OnApplicationQuit()
    {
        // Players are cleared only when the application quits while the Menu scene is loaded.
        if (Application.loadedLevelName == "Menu")
        {
            GameManager.Inst.ClearAllPlayers();
        }
    }

    /// <summary>
    /// Returns true when the name holds only spaces, newlines, carriage returns or tabs. For
    /// example, " \t " becomes empty after the replacements. Other whitespace characters count as
    /// content.
    /// </summary>
    bool JustSpace(string name)
    {
        name = name.Replace(" ", string.Empty);
        name = name.Replace("\n", string.Empty);
        name = name.Replace("\r", string.Empty);
        name = name.Replace("\t", string.Empty);

        if (name == string.Empty)
        {
            return true;
        }

        return false;
    }

    void DisplayPlayersList()
    {
        // Each case fills the slot for the current count, clears the input, increments the count,
        // and then rebuilds the team list, which depends on the new count. A count of 4 or more
        // matches no case.
        switch (numPlayersAdded)
        {
            case 0:
                player1Label.text = nameLabel.text + " - " + selectedTeam;
                nameLabel.text = string.Empty;
                numPlayersAdded++;
                UpdateTeamsList();
                break;
            case 1:
                player2Label.text = nameLabel.text + " - " + selectedTeam;
                nameLabel.text = string.Empty;
                numPlayersAdded++;
                // The second player completes a two-player game. In a four-player game, disabling
                // the two-player checkbox's collider stops it from taking clicks, so the mode
                // can't be switched to two players.
                if (GameManager.Inst.State == GameState.localTwoPlayer)
                {
                    GameManager.Inst.MultiPlayersDataAdded = true;
                }
                else if (twoPlayerChkBx != null)
                {
                    twoPlayerChkBx.GetComponent<BoxCollider>().enabled = false;
                }
                UpdateTeamsList();
                break;
            case 2:
                player3Label.text = nameLabel.text + " - " + selectedTeam;
                nameLabel.text = string.Empty;
                numPlayersAdded++;
                UpdateTeamsList();
                break;
            case 3:
                player4Label.text = nameLabel.text + " - " + selectedTeam;
                nameLabel.text = string.Empty;
                numPlayersAdded++;
                // The fourth player completes a four-player game.
                if (GameManager.Inst.State == GameState.localFourPlayer)
                {
                    GameManager.Inst.MultiPlayersDataAdded = true;
                }
                UpdateTeamsList();
                break;
        }
    }


    // update the team list that will go into the team popup list component
    // team list should not contain teams that were already chosen by other players
    public void UpdateTeamsList()
    {
        // This runs right after the first player is added in a two-player game, while selectedTeam
        // still holds that player's entry. The second player is offered only the entry whose color
        // matches GameManager's opponent color. If no entry matches, control falls through and the
        // popup is left unchanged.
        if (numPlayersAdded == 1 && GameManager.Inst.State == GameState.localTwoPlayer)
        {
            // if it is a two player game and this is the second player creation
            string oppTeamColor = GameManager.Inst.GetOpponentTeamColor(selectedTeam.Remove(0, 8));

            for (int i = 0; i < teamList.Count; i++)
            {
                if (oppTeamColor == teamList[i].Remove(0, 8))
                {
                    // add to the display list
                    newList.Add(teamList[i]);
                    newList.TrimExcess();
                    FillList(newList);
                    return;
                }
            }
        }

        newList.Clear();
        // Offers every team not in selectedTeamList, with List.Remove dropping one matching entry
        // per taken team. For example, teams A, B, C, D with A and C taken leave B and D, and B is
        // preselected. With zero players or another mode, newList is only cleared.
        if (numPlayersAdded >= 1 && GameManager.Inst.State == GameState.localFourPlayer)
        {
            //if it is a four player game and at least one player was created
            newList.AddRange(teamList);
            for (int i = 0; i < selectedTeamList.Count; i++)
            {
                newList.Remove(selectedTeamList[i]);
            }
            newList.TrimExcess();
            FillList(newList);
        }
    }


    void FillList(List<string> list)
    {
        // An empty list leaves the popup's previous items and selection untouched, because the
        // selection is taken from the first item.
        if (list.Count == 0)
        {
            return;
        }

        UIPopupList popUpComponent = teamPopup.GetComponent<UIPopupList>();
        popUpComponent.items = list;
        popUpComponent.selection = list[0];
    }
    
    
    // Check if name is already taken
    bool NameTaken(string name)
    {
        // Names are compared exactly and case-sensitively against the values of GameManager's
        // human players. The Color keys are not used here.
        Dictionary<Color, string> humanPlayers = GameManager.Inst.GetHumanPlayers();
       
        if (humanPlayers.Count == 0)
        {
            // this is the first player, so can not be taken
            return false;
        }

        foreach (string pname in humanPlayers.Values)
        {
            if (pname == name)
            {
                return true;
            }
        }
        return false;
    }


    // Reset texts and variables when back button in the name entry screen 
    // is pressed
    public void CleanUp()
    {
        // reset team list
        // if to two player is selected then the new list will have a high
        // probablity that it will no longer have the blue team
        newList.Clear();
        // teamList must hold at least one entry, since the first entry is selected. selectedTeam
        // is reset from the popup so the next player starts from that entry.
        UIPopupList popUpComponent = teamPopup.GetComponent<UIPopupList>();
        popUpComponent.items = teamList;
        popUpComponent.selection = teamList[0];
        selectedTeam = popUpComponent.selection;

        //clear selected team List
        selectedTeamList.Clear();

        numPlayersAdded = 0;
        nameLabel.text = string.Empty;
        player1Label.text = string.Empty;
        player2Label.text = string.Empty;
        player3Label.text = string.Empty;
        player4Label.text = string.Empty;

        // Both checkboxes become clickable and unchecked again, which undoes the collider disable
        // from the second-player step.
        if (twoPlayerChkBx != null)
        {
            twoPlayerChkBx.GetComponent<BoxCollider>().enabled = true;
            twoPlayerChkBx.GetComponent<UICheckbox>().isChecked = false;
        }
        if (fourPlayerChkBx != null)
        {
            fourPlayerChkBx.GetComponent<BoxCollider>().enabled = true;
            fourPlayerChkBx.GetComponent<UICheckbox>().isChecked = false;
        }

        GameManager.Inst.MultiPlayersDataAdded = false;
        GameManager.Inst.ClearAllPlayers();
    }
}
