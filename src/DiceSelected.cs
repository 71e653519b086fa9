/*
 * Handles a click on a die button. It plays the button sound, reads the value from the DieValue
 * component among its children and turns that die's sprite white. It then passes the die's
 * identifier and value to the HumanPlayer component on the object named after the current player.
 * A missing child, a zero value, a missing player object or a missing HumanPlayer component each
 * stops the hand-off with a log message.
 */
using UnityEngine;

public class DiceSelected : MonoBehaviour
{
    void OnClick()
    {
        GameManager.Inst.PlayButtonSound();

        int diceVal = 0;

        DieValue dval = GetComponentInChildren<DieValue>();
        if (dval != null)
        {
            diceVal = dval.DVal;
            dval.ChangeColor();
        }
        else
        {
            Debug.Log("no child found for " + name);
            return;
        }

        // The sprite was already turned white above, so a zero die is whitened even though no move
        // is sent.
        if (diceVal == 0)
        {
            Debug.Log("Blocks to move is " + diceVal);
            return;
        }

        // the number of blocks to be moved decided
        string currPlayer = LevelController.LM.CurrentPlayer;
        GameObject currPlayerObj = GameObject.Find(currPlayer);
        if (currPlayerObj != null)
        {
            if (currPlayerObj.GetComponent<HumanPlayer>() != null)
            {
                currPlayerObj.GetComponent<HumanPlayer>().DieValueSelected(SelectedDie(), diceVal);
            }
            else
            {
                Debug.Log(currPlayer + " do not have component HumanPlayer script");
            }
        }
        else
        {
            Debug.Log(currPlayer + " game object not found");
        }
    }

    /// <summary>
    /// Every name other than the four "One" button names, including unknown names, maps to
    /// DieValueTwo.
    /// </summary>
    string SelectedDie()
    {
        if (name == "BlueDiceOneButton" || name == "RedDiceOneButton" ||
            name == "YellowDiceOneButton" || name == "GreenDiceOneButton")
        {
            return "DieValueOne";
        }
        else
        {
            return "DieValueTwo";
        }
    }
}
