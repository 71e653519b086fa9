using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public AudioClip giveUpTurn;
    public AudioClip won;
    public AudioClip hasRolledDice;
    public AudioClip rolledDoubleSix;
    public AudioClip wrongMove;

    public AudioClip naijaWon;
    public AudioClip naijaHasRolledDice;
    public AudioClip naijaRolledDouleSix;
    public AudioClip naijaWrongMove;

    public GameObject aPawnObject;

    protected Color myColor;
    protected GameObject[] pawns;
    protected List<GameObject> pawnSpawnPoints;
    protected List<GameObject> pawnHomePoints;
    protected List<GameObject> travelPath; //path player's pawns travel
    protected int score;
    public bool diceRolled = false;
    /// <summary>
    /// Static, so both die values are shared by every Player instance; one player's read or reset
    /// is seen by all. Zero means not yet read.
    /// </summary>
    protected static int firstDieValue = 0;
    protected static int secondDieValue = 0;
    protected int blocksToMove = 0;
    protected Utility ut = null;
    protected float timeDelta = 0;
    protected bool movePawn = false, wonGame = false, pawnInMotion = false;
    protected bool diceRolledOnce = false;
    private bool doubleSixRolled = false;
    private float endTurnTimer = 0;
    protected int doubleSixCounter = 0;
    protected int turnCounter = 0;
    protected bool showSelectDieValueTip = false;
    protected bool pawnSelectionTipShowing = true;
    protected bool diceSelectionTipShowing = true;

    /// <summary>
    /// Gets or sets the score.
    /// </summary>
    /// <value> sets this player's score and shows it on the UI</value>
    public int Score
    {
        get
        {
            return score; 
        }

        set
        {
            score = value;
            PlayerPrefs.SetInt(name + "Score", score);
            DisplayScore(score);
        }
    }

    /// <summary>
    /// A pawn still at its spawn point needs a six on either die to enter. Pawns already on the
    /// path are checked against each die on its own.
    /// </summary>
    protected bool LegalMovesExist()
    {
        //Existence of "no legal move" is resolved by releasing turn
        if (firstDieValue == 0 && secondDieValue == 0) return false;

        bool singleSixRolledFlag = false;
        bool moveOnBoardExistFlag = false;

        // for freshly recruited pawns
        if (AnyPawnDormant())
        {
            if (SingleSixRolled())
                singleSixRolledFlag = true;
            else
                singleSixRolledFlag = false;
        }

        // for existing pawns on the path
        moveOnBoardExistFlag = LegalMoveForLivePawnExist();

        return (singleSixRolledFlag || moveOnBoardExistFlag);
    }

    public void Display(string text)
    {
        UIController.UIC.DisplayMessage(ut.GetColorInString(myColor)
            , name + " " + text);
    }

    public void DisplayTip(string msg)
    {
        UIController.UIC.ShowTips(msg, true);
    }
    /// <summary>
    /// sends new score to UIController for display
    /// </summary>
    /// <param name="playerscore"></param>
    public void DisplayScore(int playerscore)
    {
        if (UIController.UIC != null)
        {
            // ut is created only here in this file, on the first call, but Display, UpdateDiceValues
            // and ShowSelectDieValueTip also use it.
            if (ut == null)
                ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
            UIController.UIC.UpdateScore(ut.GetColorInString(myColor), playerscore);
        }
        else
        {
            Debug.Log("UIController not found for " + name);
        }
        
    }


    /// <summary>
    /// checks if any pawn is not recruited yet
    /// </summary>
    /// <returns>True if there is at least one pawn not released 
    /// from the spawn point.</returns>
    private bool AnyPawnDormant()
    {
        foreach (GameObject p in pawns)
        {
            if (p.GetComponent<Pawn>().MyState == Pawn.pawnState.dormant)
                return true;
        }
        return false;
    }

    /// <summary>
    /// checks if this turn has on going pawns on board
    /// that have legal moves
    /// </summary>
    /// <returns>returns true if there are pawns with 
    /// legal moves</returns>
    private bool LegalMoveForLivePawnExist()
    {
        //putting out
        bool puttingOut = false;

        // Returns on the first alive pawn that can use either die. The puttingOut result is not
        // used here.
        foreach (GameObject p in pawns)
        {
            if (p.GetComponent<Pawn>().MyState == Pawn.pawnState.alive)
            {
                bool legalMove = false;

                //checking for first roll value of dice
                legalMove = p.GetComponent<Pawn>().CheckPathValid(firstDieValue, DoubleSixRolled(), out puttingOut);

                if (legalMove)
                    return true;

                //checking for second roll value
                legalMove = p.GetComponent<Pawn>().CheckPathValid(secondDieValue, DoubleSixRolled(), out puttingOut);

                if (legalMove)
                    return true;

            }
        }

        //no pawn has legal move on board on this turn, there is no 
        //alive pawn which is of course true on turn 1
        return false;
    }


    protected bool SingleSixRolled()
    {
        if (firstDieValue == 6 || secondDieValue == 6)
            return true;
        return false;
    }

    protected bool DoubleSixRolled()
    {
        return doubleSixRolled;
    }


    public void UpdateDiceValues(bool firstSelect)
    {
        UIController.UIC.UpdateDiceValues(ut.GetColorInString(myColor), 
                                            firstSelect, firstDieValue, secondDieValue);
        //the dice in hand, for a possible resume
        PlayerPrefs.SetInt("DieValueOne", firstDieValue);
        PlayerPrefs.SetInt("DieValueTwo", secondDieValue);
    }

    protected void SetDieValueTileLocation(string clr)
    {
        firstDieValue = 0;
        secondDieValue = 0;
        UIController.UIC.SetScorePanel(clr);
    }

    void LateUpdate()
    {
        //this code segment prevents a dice's duplication 
        //on rare occasions
        if (diceRolled)
        {
            GetDiceValues();
            if (firstDieValue != 0 && secondDieValue != 0)
            {
                //target dice alive and has value
                CancelInvoke("CheckAndRollAgain");

                bool foul = false;
                if (firstDieValue == 6 && secondDieValue == 6)
                {
                    ++doubleSixCounter;
                    // The first and second double six each give 50 points and a bonus roll. The
                    // third resets the counter, blocks moving, and ends the turn after 2 seconds.
                    if (doubleSixCounter < 3)
                    {
                        Score += 50;
                        if (rolledDoubleSix != null && GameManager.Inst.SoundOn)
                            ut.PlayAudioClip(rolledDoubleSix, transform.position, 1f);
                        DisplayTip(name + " earned bonus turn");
                        doubleSixRolled = true;
                    }
                    else
                    {
                        DisplayTip(name + " Foul! Rolling double six three times " + "\n"
                            + "not allowed. You loose your turn");
                        doubleSixCounter = 0;
                        doubleSixRolled = false;
                        StartCoroutine("WaitAndEnd", 2f);
                        movePawn = false;
                        foul = true;
                    }
                }
                else
                {
                    doubleSixRolled = false;
                }

                //send values to second viewers
                if ((GameManager.Inst.State == GameState.internetTwoPlayer) || (GameManager.Inst.State == GameState.internetFourPlayer))
                {
                    bool firstSelect = true;
                    // Sent in the form "dice,6,3,True,name", since bool concatenates as "True".
                    // SetDiceValues reads that flag back with bool.Parse.
                    string val = "dice," + firstDieValue + "," + secondDieValue + "," + firstSelect + "," + name;
                    GameManager.Inst.SendCurrentPlayerStateMessages(val);
                }

                //no dice rolled again unless legal moves are not avalable 
                if (!foul && LegalMovesExist())
                {
                    movePawn = true;
                }
                else //release the turn to continue play
                    StartCoroutine("WaitAndEnd", 2f);

                if (showSelectDieValueTip && IsOnePawnActive() && turnCounter > 0)
                {
                    //ten secs tip
                    showSelectDieValueTip = false;

                    if (!GameManager.Inst.Resumed_Game)
                        StartCoroutine(ShowSelectDieValueTip());
                }

                // Cleared only after a full read, so LateUpdate stops polling until the next roll.
                diceRolled = false;
            }
        }
    }

    private bool IsOnePawnActive()
    {
        foreach (GameObject p in pawns)
        {
            if (p.GetComponent<Pawn>().MyState == Pawn.pawnState.alive)
                return true;
        }
        return false;
    }

    protected void CheckAndRollAgain()
    {
        // Retries only while still waiting. If a die is alive but one value is still zero, it
        // destroys and re-rolls the dice, then checks again every 9 seconds until LateUpdate
        // cancels it.
        if (!diceRolled) return;

        GameObject diceRoll = GameObject.Find("DiceRoll");
        if (diceRoll != null && diceRoll.GetComponent<DiceRoll>().AreDiceAlive())
            if (firstDieValue == 0 || secondDieValue == 0)
            {
                    diceRoll.GetComponent<DiceRoll>().DestroyDice();
                    diceRoll.GetComponent<DiceRoll>().RollDice(name);
                    Invoke("CheckAndRollAgain", 9f);
            }
    }

    private IEnumerator WaitAndEnd(float secs)
    {
        yield return new WaitForSeconds(secs);
        EndTurn();
    }


    private void GetDiceValues()
    {
        GameObject diceRoll = GameObject.Find("DiceRoll");
        if (diceRoll != null && !diceRoll.GetComponent<DiceRoll>().IsRolling())
        {
            diceRoll.GetComponent<DiceRoll>().GetValues(out firstDieValue, out secondDieValue);
            // Defaults the move distance to the first die.
            blocksToMove = firstDieValue;
            UpdateDiceValues(true);
        }
    }

    public void SetDiceValues(int first, int second, string tOrF)
    {
        firstDieValue = first;
        secondDieValue = second;
        UpdateDiceValues(bool.Parse(tOrF));
    }

    protected void EndTurn()
    {
        //Preventing duplicate EndTurn() call here
        if (endTurnTimer < Time.time)
        {
            if (GameObject.Find("DiceRoll")) //true dice rolls only
                GameObject.Find("DiceRoll").GetComponent<DiceRoll>().DestroyDice();
            endTurnTimer = Time.time + 1;
            firstDieValue = 0;
            secondDieValue = 0;
            UpdateDiceValues(false);

            // After a double six the turn stays with this player. Only the local and
            // mixed-computer states hand the turn on here.
            if (!doubleSixRolled)
            {
                //control passed to level controller
                if (GameManager.Inst.State == GameState.mixedComputer)
                {
                    LevelController.LM.DecideTurn();
                }
                else if (GameManager.Inst.State == GameState.localTwoPlayer
                    || GameManager.Inst.State == GameState.localFourPlayer)
                {
                    LevelController.LM.DecideTurn();
                }
            }
            else
            {
                //Give the same player another chance 
                DisplayTip(name + " this is your bonus turn roll again");
                doubleSixRolled = false;
                // Clearing this allows the bonus roll.
                diceRolledOnce = false; //otherwise roll button max roll check fails
            }
        }
    }

    public virtual void ChooseNextMove(string msg)
    {
        //recieves online message from host to select one of the legal moves
        //see InternetController for more detail
    }

    public IEnumerator ShowSelectDieValueTip()
    {
        // Does nothing when tips are off. Otherwise the tip shows for 10 seconds and then hides.
        if (GameManager.Inst.GameTipOn)
        {
            //one pawn is on board so show help of die selection, during first two rolls
            UIController.UIC.ShowSelectDieValue(ut.GetColorInString(myColor), true);
            diceSelectionTipShowing = true;
            //let the player read the pawn selection tip 10 sec
            yield return new WaitForSeconds(10f);

            //all legal moves would be shown for the active pawn            
            UIController.UIC.ShowSelectDieValue(ut.GetColorInString(myColor), false);
            diceSelectionTipShowing = false;
        }
    }
}
