/*
 * Drives a computer-controlled player that rolls the dice and moves its pawns without input.
 * SetTurn starts a turn and schedules a roll two seconds later, and Update then asks DiceRoll to
 * roll once. After movePawn is set, Update tries four strategies in a fixed order: capture, enter
 * a pawn on a single six, land on an own-colour block, or make any legal move. Each strategy moves
 * one pawn with one die, zeroes that die and sets pawnInMotion, which holds off further moves
 * until ChooseNextMove clears it or ends the turn. ActivatePlayer must run first, because it
 * builds the pawns from BlockSystem's points and path.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompPlayer : Player
{
    /// <summary>
    /// True while this player holds the turn; SetTurn stores the negation of its argument here.
    /// </summary>
    private bool turn;
    /// <summary>
    /// Earliest Time.time at which Update may roll, set two seconds after the turn starts.
    /// </summary>
    private float diceRollTime;
    /// <summary>
    /// Counts turns taken, so the give-up sound is skipped on the very first turn.
    /// </summary>
    private int compTurnCounter;
    /// <summary>
    /// Incremented by UpdateHomer; when it reaches 4, wonGame is set.
    /// </summary>
    private int systemPawnsReachedHome;

    void Update()
    {
        // Nothing runs after a win, outside this player's turn, or while no main camera exists.
        if (this.wonGame || !turn || Camera.main == null)
        {
            return;
        }
        // first roll
        if (Time.time > this.diceRollTime && !movePawn && !diceRolledOnce)
        {
            // diceRolledOnce limits this to one roll per turn until SetTurn clears it; if DiceRoll
            // is not found, the roll is retried on the next frame.
            GameObject d = GameObject.Find("DiceRoll");
            if (d != null)
            {
                d.GetComponent<DiceRoll>().RollDice(this.name);
                diceRolledOnce = true;
            }
            // Clearing pawnInMotion here lets the move block below act as soon as movePawn is set.
            pawnInMotion = false;
        }

        // the move
        if (!pawnInMotion && movePawn && timeDelta < Time.time)
        {
            if (Camera.main == null)
            {
                return;
            }
            // add a delay so there is some time to set new Pawns
            timeDelta = Time.time + 1.0f;

            // Strategies run in priority order and the first success wins. For example, with dice
            // 3 and 6 and an opponent three blocks ahead, the capture happens before a new pawn is
            // entered. If none applies, pawnInMotion stays false and all four are tried again
            // after the one-second timeDelta.
            if (CanCaptureOpponent())
            {
                pawnInMotion = true;
                return;
            }

            // Entering is only tried when SingleSixRolled is true.
            if (SingleSixRolled() && CanBegin())
            {
                pawnInMotion = true;
                return;
            }

            if (CanBlock())
            {
                pawnInMotion = true;
                return;
            }

            if (CanMove())
            {
                pawnInMotion = true;
                return;
            }
        }
    }

    /// <summary>
    /// Moves the first alive pawn that one die lands on a block held by another colour. Die 1 is
    /// tried first, then die 2. The spent die is zeroed.
    /// </summary>
    bool CanCaptureOpponent()
    {
        foreach (GameObject p in pawns)
        {
            // Only alive pawns are candidates; dormant pawns are left to CanBegin.
            if (p.GetComponent<Pawn>().MyState != Pawn.pawnState.alive)
            {
                continue;
            }
            bool exactValueRequired = false;
            Pawn pawn = p.GetComponent<Pawn>();
            // The landing block is ci plus the die value, e.g. ci 10 with a 4 lands on block 14.
            int ci = pawn.CurrentBlockIndex;
            string pColor = ut.GetColorInString(myColor);
            string occupantColor;

            // scenario where opponent is reachable with die1
            if (pawn.CheckPathValid(firstDieValue, DoubleSixRolled(), out exactValueRequired))
            {
                // GetBlock is only reached after CheckPathValid accepts the die, so the landing
                // index is one the pawn's path allowed.
                occupantColor = pawn.GetBlock(ci + firstDieValue).GetComponent<Block>().OccupantColor;
                // An empty occupant colour means a free block, so only blocks held by a
                // differently named colour count.
                if (occupantColor != string.Empty && pColor != occupantColor)
                {
                    // A hidden pawn is unhidden before it moves.
                    if (p.GetComponent<Pawn>().Hidden)
                    {
                        p.GetComponent<Pawn>().Unhide();
                    }
                    p.GetComponent<Pawn>().Move(firstDieValue);
                    firstDieValue = 0;
                    // Zeroing die one is paired with UpdateDiceValues(false), and zeroing die two
                    // with UpdateDiceValues(true).
                    UpdateDiceValues(false);
                    // Returning here means at most one pawn moves per call.
                    return true;
                }
            }
            // scenario where opponent is reachable with die2
            if (pawn.CheckPathValid(secondDieValue, DoubleSixRolled(), out exactValueRequired))
            {
                occupantColor = pawn.GetBlock(ci + secondDieValue).GetComponent<Block>().OccupantColor;
                if (occupantColor != string.Empty && pColor != occupantColor)
                {
                    if (p.GetComponent<Pawn>().Hidden)
                    {
                        p.GetComponent<Pawn>().Unhide();
                    }
                    p.GetComponent<Pawn>().Move(secondDieValue);
                    secondDieValue = 0;
                    UpdateDiceValues(true);
                    return true;
                }
            }
        }
        // Neither die is spent when nothing qualifies.
        return false;
    }

    /// <summary>
    /// Enters the first dormant pawn, scoring 20. It spends the die showing
    /// six, or the second die otherwise. Update only calls it after SingleSixRolled.
    /// </summary>
    bool CanBegin()
    {
        foreach (GameObject p in pawns)
        {
            // The first dormant pawn in array order decides the outcome.
            if (p.GetComponent<Pawn>().MyState == Pawn.pawnState.dormant)   // pawn is not alive
            {
                GameObject g = p.GetComponent<Pawn>().GetBlock(0);
                // A tripleBlock on the start block stops entry at once; no other dormant pawn is
                // tried.
                if (g != null && g.GetComponent<Block>().Kind == Block.kind.tripleBlock)
                {
                    return false;
                }

                // Dice 6 and 2 spend die one; dice 3 and 6 spend die two.
                if (firstDieValue == 6)
                {
                    firstDieValue = 0;
                    UpdateDiceValues(false);
                }
                else
                {
                    secondDieValue = 0;
                    UpdateDiceValues(true);
                }
                p.GetComponent<Pawn>().Begin();
                Score += 20;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search as CanCaptureOpponent, but the landing block must already hold this player's own
    /// colour.
    /// </summary>
    bool CanBlock()
    {
        foreach (GameObject p in pawns)
        {
            if (p.GetComponent<Pawn>().MyState != Pawn.pawnState.alive)
            {
                continue;
            }
            bool exactValueRequired = false;
            Pawn pawn = p.GetComponent<Pawn>();
            int ci = pawn.CurrentBlockIndex;
            string pColor = ut.GetColorInString(myColor);
            string occupantColor;

            if (pawn.CheckPathValid(firstDieValue, DoubleSixRolled(), out exactValueRequired))
            {
                occupantColor = pawn.GetBlock(ci + firstDieValue).GetComponent<Block>().OccupantColor;
                // This differs from CanCaptureOpponent only in this equality test, and neither of
                // them adds to Score.
                if (occupantColor != string.Empty && pColor == occupantColor)
                {
                    if (p.GetComponent<Pawn>().Hidden)
                    {
                        p.GetComponent<Pawn>().Unhide();
                    }
                    p.GetComponent<Pawn>().Move(firstDieValue);
                    firstDieValue = 0;
                    UpdateDiceValues(false);
                    return true;
                }
            }
            if (pawn.CheckPathValid(secondDieValue, DoubleSixRolled(), out exactValueRequired))
            {
                occupantColor = pawn.GetBlock(ci + secondDieValue).GetComponent<Block>().OccupantColor;
                if (occupantColor != string.Empty && pColor == occupantColor)
                {
                    if (p.GetComponent<Pawn>().Hidden)
                    {
                        p.GetComponent<Pawn>().Unhide();
                    }
                    p.GetComponent<Pawn>().Move(secondDieValue);
                    secondDieValue = 0;
                    UpdateDiceValues(true);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Moves the first alive pawn in array order that either die can move, trying die one before
    /// die two, and adds 10 to Score. Pawn order comes first: if pawn 0 only fits die two and pawn
    /// 1 fits die one, pawn 0 moves with die two.
    /// </summary>
    bool CanMove()
    {
        foreach (GameObject p in pawns)
        {
            if (p.GetComponent<Pawn>().MyState == Pawn.pawnState.alive)
            {
                bool exactValueRequired = false;
                Pawn pn = p.GetComponent<Pawn>();
                if (pn.CheckPathValid(firstDieValue, DoubleSixRolled(), out exactValueRequired))
                {
                    if (p.GetComponent<Pawn>().Hidden)
                    {
                        p.GetComponent<Pawn>().Unhide();
                    }
                    p.GetComponent<Pawn>().Move(firstDieValue);
                    Score += 10;
                    firstDieValue = 0;
                    UpdateDiceValues(false);
                    return true;
                }
                else if (pn.CheckPathValid(secondDieValue, DoubleSixRolled(), out exactValueRequired))
                {
                    if (p.GetComponent<Pawn>().Hidden)
                    {
                        p.GetComponent<Pawn>().Unhide();
                    }
                    p.GetComponent<Pawn>().Move(secondDieValue);
                    Score += 10;
                    secondDieValue = 0;
                    UpdateDiceValues(true);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The turn is taken when trn is false. Each turn start resets diceRolledOnce and the roll
    /// timer, and on a resumed game it restores the saved dice.
    /// </summary>
    public void SetTurn(bool trn)
    {
        turn = !trn;
        if (turn)
        {
            // compTurnCounter is still 0 on the first turn, so no sound plays then.
            if (giveUpTurn != null && GameManager.Inst.SoundOn && compTurnCounter > 0)
            {
                this.ut.PlayAudioClip(this.giveUpTurn, this.transform.position, 1.0f);
            }
            ++compTurnCounter;
            SetDieValueTileLocation(ut.GetColorInString(myColor));
            this.Display("turn");
            diceRollTime = Time.time + 2.0f;
            diceRolledOnce = false;
            Score = score;
            // Saved die values come from PlayerPrefs; a missing key leaves the current value
            // unchanged.
            if (GameManager.Inst.Resume_Game)
            {
                if (PlayerPrefs.HasKey("DieValueOne"))
                {
                    firstDieValue = PlayerPrefs.GetInt("DieValueOne");
                }
                if (PlayerPrefs.HasKey("DieValueTwo"))
                {
                    secondDieValue = PlayerPrefs.GetInt("DieValueTwo");
                }
                print("This is a resumed game");
                // A nonzero saved die means the roll already happened, so diceRolledOnce stops
                // Update from rolling again. For saved values 0 and 5, blocksToMove becomes 5 and
                // UpdateDiceValues(false) runs.
                if (firstDieValue != 0 || secondDieValue != 0)
                {
                    diceRolledOnce = true;
                    if (firstDieValue != 0)
                    {
                        blocksToMove = firstDieValue;
                        UpdateDiceValues(true);
                    }
                    else
                    {
                        blocksToMove = secondDieValue;
                        UpdateDiceValues(false);
                    }

                    // If no legal move exists, movePawn is not set here and Update neither rolls
                    // nor moves.
                    if (LegalMovesExist())
                    {
                        movePawn = true;
                    }
                    print("diceRolled " + diceRolledOnce + " BlocksToMove " + blocksToMove + " Move pawn " + movePawn);
                }
                // Clearing the flag makes the restore run only once.
                GameManager.Inst.Resume_Game = false;
            }
        }
    }

    /// <summary>
    /// Returns fields to their defaults with empty lists and a new Utility; ActivatePlayer calls it
    /// first.
    /// </summary>
    private void Reset()
    {
        timeDelta = 0.0f;
        blocksToMove = 0;
        diceRolled = false;
        turn = false;
        myColor = Color.white;
        firstDieValue = 0;
        secondDieValue = 0;
        score = 0;
        pawnSpawnPoints = new List<GameObject>();
        pawnHomePoints = new List<GameObject>();
        travelPath = new List<GameObject>();
        ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
    }

    public void ActivatePlayer(Color playerColor, bool human)
    {
        Reset();
        systemPawnsReachedHome = 0;
        // A computer-controlled player drops any HumanPlayer component on the same object.
        if (!human && GetComponent<HumanPlayer>())
        {
            Destroy(GetComponent<HumanPlayer>());
        }

        myColor = playerColor;
        string color = ut.GetColorInString(myColor);
        pawnSpawnPoints = BlockSystem.BS.GetSpawnPoints(color);
        pawnHomePoints = BlockSystem.BS.GetHomePoints(color);
        travelPath = BlockSystem.BS.GetPath(color);

        // Pawns are created only when all three lists are non-empty and a prefab is set.
        // pawnHomePoints is indexed by the same i, so it needs at least as many entries as the
        // spawn points.
        if (pawnSpawnPoints.Count != 0 && pawnHomePoints.Count != 0 && travelPath.Count != 0 && aPawnObject != null)
        {
            pawns = new GameObject[pawnSpawnPoints.Count];
            for (int i = 0; i < pawnSpawnPoints.Count; i++)
            {
                pawns[i] = (GameObject)Instantiate(aPawnObject, pawnSpawnPoints[i].transform.position, Quaternion.identity);
                pawns[i].name = ut.GetPawnName(i, color);
                pawns[i].transform.parent = this.transform;

                // jumping
                GameObject platformCollider = GameObject.Find("PlatformCollider" + color);
                // The new pawn is found again by the name just assigned.
                GameObject pawnObject = GameObject.Find(pawns[i].name);
                if (platformCollider != null && pawnObject != null)
                {
                    // Pawns of this colour pass through their colour's platform collider.
                    Physics.IgnoreCollision(pawnObject.collider, platformCollider.collider);
                }

                int maxId = pawnHomePoints[i].GetComponent<Block>().OccupantBlockId(color);
                pawns[i].GetComponent<Pawn>().Activate(this.name, myColor, travelPath, pawnHomePoints[i].transform.position, maxId, pawnSpawnPoints[i]);
            }
        }
        // A resumed game restores the score saved under the player's name.
        if (GameManager.Inst.Resume_Game && PlayerPrefs.HasKey(this.name + "Score"))
        {
            Score = PlayerPrefs.GetInt(this.name + "Score");
        }
    }

    /// <summary>
    /// On a win, adds 100, reports game over, hides the Score object and clears the display.
    /// Otherwise it ends the turn when no legal move remains, or clears pawnInMotion so Update can
    /// play the other die.
    /// </summary>
    public override void ChooseNextMove(string msg)
    {
        if (wonGame)
        {
            Score += 100;
            GameManager.Inst.GameOver(this.name);
            GameObject scoreGO = GameObject.Find("Score");
            if (scoreGO != null)
            {
                scoreGO.SetActive(false);
            }
            this.Display(string.Empty);
        }
        else
        {
            if (!LegalMovesExist())
            {
                EndTurn();
                movePawn = false;
            }
            else
            {
                pawnInMotion = false;
            }
        }
    }

    void UpdateHomer()
    {
        systemPawnsReachedHome += 1;
        // The exact test means wonGame is set only on the fourth pawn home; only ActivatePlayer
        // resets the count.
        if (systemPawnsReachedHome == 4)
        {
            wonGame = true;
        }
    }
}
