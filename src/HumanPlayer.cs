/*
 * Runs a dice board game turn for a player controlled by touch, mouse or a device shake.
 * SetTurn(true) opens a turn and resets the per-turn flags, and on a resumed game it restores the
 * saved dice from PlayerPrefs. Update then polls input: first a roll through the scene's DiceRoll
 * object, and once movePawn is set, raycast taps on pawns. A pawn on its spawn point goes to
 * BeginPawn, and a pawn on the path goes to MovePawn. Both consume one of the static
 * Player.firstDieValue/secondDieValue values, which all players share, and switch blocksToMove to
 * the die that is left. In the internet modes each action is also sent as a comma-separated
 * message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HumanPlayer:Player {

	//******human player specific members
	private Camera	pCamera;
	private bool	turn;
	private bool	deviceShaked;
	private bool	diceRolledForFirstTime;
	private bool	zoomInMainCamera;
	private int		hitCounter;
	private int		pawnsReachedHome;

	public HumanPlayer()
    {
    }

	//set turn for human player
	public void SetTurn(bool trn)
	{
		// Only a true value starts a turn; false just stores the flag so Update ignores input.
		turn = trn;
		if(turn)
		{
			// turnCounter is incremented only after this check, so the give-up sound is skipped on
			// the player's first turn after ActivatePlayer zeroes the counter.
			if(giveUpTurn != null && GameManager.Inst.SoundOn && turnCounter > 0)
				ut.PlayAudioClip(giveUpTurn, transform.position, 1);

			turnCounter++;
			SetDieValueTileLocation(ut.GetColorInString(myColor));

			Display("turn");
			doubleSixCounter = 0;
			diceRolledOnce = false;
			deviceShaked = false;

			// Writes the stored score back through the Score property, so its setter runs for the
			// current value at the start of each turn.
			Score = score;

			if(GameManager.Inst.Resume_Game)
			{
				if(PlayerPrefs.HasKey("DieValueOne"))
					Player.firstDieValue = PlayerPrefs.GetInt("DieValueOne");

				if(PlayerPrefs.HasKey("DieValueTwo"))
					Player.secondDieValue = PlayerPrefs.GetInt("DieValueTwo");

				// A saved pair of (0, 4) still counts as rolled; with no first value, the second
				// die (4) becomes blocksToMove and the second die is the one marked in the UI.
				if(Player.firstDieValue != 0 || Player.secondDieValue != 0)
				{
					diceRolledOnce = true;
					if(Player.firstDieValue != 0)
					{
						blocksToMove = Player.firstDieValue;
						UpdateDiceValues(true);
					}
					else
					{
						blocksToMove = Player.secondDieValue;
						UpdateDiceValues(false);
					}

					// Cleared so Update does not show the tap-pawn tip again for a roll restored
					// from a save.
					diceRolledForFirstTime = false;

					if(LegalMovesExist())
						movePawn = true;

					ChooseNextMove(name+", ");
				}

				// Cleared so later turns do not reload the saved dice from PlayerPrefs.
				GameManager.Inst.Resume_Game = false;
			}
		}
	}

	//this function is mainly for multiplayer game
	private void Reset()
	{
		timeDelta = 0.0f;
		blocksToMove = 0;
		diceRolled = false;
		turn = false;
		myColor = Color.white;
		// These die values are static, so resetting here clears the dice for every player
		// instance, not only this one.
		Player.firstDieValue = 0; Player.secondDieValue = 0;

		score = 0;
		diceRolledForFirstTime = true;

		pawnSpawnPoints = new List<GameObject>();
		pawnHomePoints = new List<GameObject>();
		travelPath = new List<GameObject>();

		// Each reset gets a fresh Utility instance, which ActivatePlayer uses right after for
		// colour strings and pawn names.
		ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
	}

	//activate new human player
	public void ActivatePlayer(Color playerColor, bool human)
	{
		Reset();
		pawnsReachedHome = 0;

		// When a computer player is turned into a human one, its CompPlayer component is removed
		// so only this class drives the object.
		if(human && GetComponent<CompPlayer>()) //if comppy become human make sure any trace of comppy is gone
			Destroy(GetComponent<CompPlayer>());

		turnCounter = 0;
		showSelectDieValueTip = true;
		myColor = playerColor;
		string sPlayerColor = ut.GetColorInString(myColor);

		pawnSpawnPoints = BlockSystem.BS.GetSpawnPoints(sPlayerColor);
		pawnHomePoints = BlockSystem.BS.GetHomePoints(sPlayerColor);
		travelPath = BlockSystem.BS.GetPath(sPlayerColor);
		zoomInMainCamera = false;
		hitCounter = 0;

		// Pawns are created only when the board returned spawn points, home points and a path and
		// a pawn prefab is assigned; otherwise the pawns array is left as it was.
		if(pawnSpawnPoints.Count != 0 && pawnHomePoints.Count != 0 && travelPath.Count != 0 && aPawnObject != null)
		{
			pawns = new GameObject[pawnSpawnPoints.Count];

			// There is one pawn per spawn point, and the loop indexes pawnHomePoints by the same
			// j, so it needs at least as many home points as spawn points.
			for(int j=0; j<pawnSpawnPoints.Count; j++)
			{
				Vector3 spwPos = pawnSpawnPoints[j].transform.position;
				// Every pawn is placed at this one fixed height, whatever the height of its spawn
				// point.
				spwPos.y = 1.25452f;

				pawns[j] = Instantiate(aPawnObject, spwPos, Quaternion.identity) as GameObject;
				pawns[j].name = ut.GetPawnName(j, sPlayerColor);
				pawns[j].transform.parent = transform;

				int hmPosId = pawnHomePoints[j].GetComponent<Block>().OccupantBlockId(sPlayerColor);
				pawns[j].GetComponent<Pawn>().Activate(name, myColor, travelPath, pawnHomePoints[j].transform.position, hmPosId, pawnSpawnPoints[j]);
			}
		}

		// The alternative sound set replaces the won, roll, double-six and wrong-move clips for
		// this player.
		if(GameManager.Inst.NaijaSoundOn)
		{
			won = naijaWon;
			hasRolledDice = naijaHasRolledDice;
			rolledDoubleSix = naijaRolledDouleSix;
			wrongMove = naijaWrongMove;
		}

		// The score is read from a key made of the object name plus "Score"; it is restored only
		// when resuming.
		if(GameManager.Inst.Resume_Game)
			if(PlayerPrefs.HasKey(name+"Score"))
				Score = PlayerPrefs.GetInt(name+"Score");
	}

	private void FixedUpdate()
	{
		//check if device substantial
		if(Input.acceleration.sqrMagnitude > 2.25f) //1 is for gravity acceleration
		{																																									//increase 2.05 in iphone and 2.25 in ipad for less sensitivity and 1.5 or 1.25 for more sensitvity
			deviceShaked = true;
		}
		else{
			deviceShaked = false;
		}
	}

	//user selected the number of pawn he wants to move if both dies have legal moves
	public void DieValueSelected(string dieName, int dieValue)
	{
		// Any die name other than these two is ignored. The message is built after
		// UpdateDiceValues, so it carries the die values as they are after that call.
		if(dieName == "DieValueOne")
		{
			blocksToMove = dieValue;
			UpdateDiceValues(true);

			if(GameManager.Inst.State == GameState.internetTwoPlayer ||
			   GameManager.Inst.State == GameState.internetFourPlayer)
			{
				bool isFirstSelected = true;
				string msg = "dice,"+Player.firstDieValue+","+Player.secondDieValue+","+isFirstSelected+","+this.name;
				GameManager.Inst.SendCurrentPlayerStateMessages(msg);
			}
		}

		else if(dieName == "DieValueTwo")
		{
			blocksToMove = dieValue;
			UpdateDiceValues(false);

			if(GameManager.Inst.State == GameState.internetTwoPlayer || 
			   GameManager.Inst.State == GameState.internetFourPlayer)
			{
				bool isFirstSelected = false;
				string msg = "dice,"+Player.firstDieValue+","+Player.secondDieValue+","+isFirstSelected+","+this.name;//the msg arg1 represents which number dice was selected from the two dies available on this player
				GameManager.Inst.SendCurrentPlayerStateMessages(msg);
			}
		}
	}

	/// <summary>
	/// Shows the tap-pawn panel for four seconds and sets pawnSelectionTipShowing during that time,
	/// which HideTip and the zoom code check.
	/// </summary>
	IEnumerator ShowPawnSelectionTip(string tip)
	{
		if(GameManager.Inst.GameTipOn)
		{
			UIController.UIC.ShowTapPawnTipPanel(ut.GetColorInString(myColor), true);
			pawnSelectionTipShowing = true;
			yield return new WaitForSeconds(4.0f);
			UIController.UIC.ShowTapPawnTipPanel(ut.GetColorInString(myColor), false);
			pawnSelectionTipShowing = false;
		}
	}

	void HideDiceSelectionTip()
	{
		UIController.UIC.ShowSelectDieValue(ut.GetColorInString(myColor), false);
		diceSelectionTipShowing = false;
	}

	void HidePawnSelectionTip()
	{
		if(GameManager.Inst.GameTipOn)
		{
			UIController.UIC.ShowTapPawnTipPanel(ut.GetColorInString(myColor), false);
			pawnSelectionTipShowing = false;
		}
	}

	/// <summary>
	/// Clears InGameMenuTouched after the delay; Update ignores all input while that flag is set.
	/// </summary>
	IEnumerator SetInGameMenu(float secs)
	{
		yield return new WaitForSeconds(secs);
		GameManager.Inst.InGameMenuTouched = false;
	}

	//update player pawn while playing
	private void Update()
	{
		if(wonGame || !turn || Camera.main == null) //use Camera.main instead of pCamera
			return;

		// Input within 40 pixels of the right screen edge is ignored.
		if(Input.mousePosition.x > Screen.width-40 || GameManager.Inst.InGameMenuTouched)
			return;

		if(Input.touchCount > 0 || deviceShaked || Input.GetMouseButton(0))
		{
			// diceRolledOnce makes sure there is only one roll per turn, however long a touch or
			// shake lasts, until SetTurn resets it.
			if(!movePawn && !diceRolledOnce)
			{
				GameObject diceRoller = GameObject.Find("DiceRoll");

				if(diceRoller != null)
				{
					diceRolledOnce = true;
					diceRoller.GetComponent<DiceRoll>().RollDice(name);
					if(hasRolledDice != null && GameManager.Inst.SoundOn)
						ut.PlayAudioClip(hasRolledDice, transform.position, 1);

					// CheckAndRollAgain is scheduled to run 15 seconds after the roll.
					Invoke("CheckAndRollAgain", 15.0f);

					if(GameManager.Inst.State == GameState.internetTwoPlayer ||
					   GameManager.Inst.State == GameState.internetFourPlayer)
					{
						GameManager.Inst.SendCurrentPlayerStateMessages("roll,rolling dice ...,"+name);
					}
				}
				else
				{
					Debug.Log("Game object DiceRoll not found");
				}
			}
		}

		//flush the tip that user should tap dice as soon as dies are rolled for the first time
		if(diceRolledForFirstTime && movePawn && Camera.main != null)
		{
			diceRolledForFirstTime = false; //do this now to prevent isDie from running through too quickly

			if(GameManager.Inst.Resumed_Game)
				return;

			StartCoroutine(ShowPawnSelectionTip("TapPawn"));
		}

		if(movePawn)
		{
			if(Input.touchCount > 0 || Input.GetMouseButton(0))
			{
				// Throttles taps: a tap at 3.0 s sets timeDelta to 3.25, and taps before that time
				// are dropped.
				if(timeDelta < Time.time)
				{
					if(Camera.main == null)
						return;

					timeDelta = Time.time + 0.25f;//reduce the multiple clicking speed

					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;

					if(Physics.Raycast(ray, out hit, 100) )
					{
						// A hit on layer 9 ends handling of this tap without any feedback.
						if(hit.transform.gameObject.layer == 9) //ignore all raycasts on the Player layer
							return;

						if(ut.ValidPawn(hit.transform.name))
						{
							if(hit.transform.GetComponent<Pawn>().MyOwner != name)
							{
								if(wrongMove != null && GameManager.Inst.SoundOn)
									ut.PlayAudioClip(wrongMove, transform.position, 1);

								DisplayTip("Choose your own pawn");
								return;
							}

							if(hit.transform.GetComponent<Pawn>().MyState == Pawn.pawnState.home)
							{
								if(wrongMove != null && GameManager.Inst.SoundOn)
									ut.PlayAudioClip(wrongMove, transform.position, 1);

								DisplayTip("Cannot move home pawn");
								return;
							}

							// A spawn-point pawn can only begin with a single six; otherwise the
							// player hears the wrong-move clip and gets a prompt.
							if(hit.transform.GetComponent<Pawn>().MyState == Pawn.pawnState.spawnPoint)
							{
								if(SingleSixRolled())
								{
									string pawnName = hit.transform.name;
									BeginPawn(pawnName);
									HideTip();

									if(GameManager.Inst.State == GameState.internetTwoPlayer ||
									   GameManager.Inst.State == GameState.internetFourPlayer)
									{
										string message = "begin,"+pawnName+","+name;
										GameManager.Inst.SendCurrentPlayerStateMessages(message);
									}
								}
								else
								{
									if(wrongMove != null && GameManager.Inst.SoundOn)
										ut.PlayAudioClip(wrongMove, transform.position, 1);

									ChooseNextMove("You need a six to move this "+hit.transform.name+" pawn\n");
								}
							}
							else//pawns in path, not needing six to move
							{
								bool exactValueRequired = false;

								// CheckPathValid reports through exactValueRequired why a move
								// failed. Only that reason gives feedback; other failures are
								// silent.
								if(hit.transform.GetComponent<Pawn>().CheckPathValid(blocksToMove, DoubleSixRolled(), out exactValueRequired))
								{
									string pawnName = hit.transform.name;

									// In the internet modes the move is sent before it is applied
									// locally, carrying the current blocksToMove.
									if(GameManager.Inst.State == GameState.internetTwoPlayer ||
									   GameManager.Inst.State == GameState.internetFourPlayer)
									{
										string message = "move,"+pawnName+","+blocksToMove+","+name;
										GameManager.Inst.SendCurrentPlayerStateMessages(message);
									}

									if(diceSelectionTipShowing)
									   HideDiceSelectionTip(); //hide it here in case user moves the pawn before selecting die value if no more moves remain

									HideTip();
									MovePawn(pawnName, blocksToMove);
									return;
								}
								else
								{
									if(exactValueRequired)
									{
										if(wrongMove != null && GameManager.Inst.SoundOn)
											ut.PlayAudioClip(wrongMove, transform.position, 1);

										ChooseNextMove("Exact value required\n");
									}
								}
							}
						}
						else
						{
							//if user mistakenly clicks the board or platforms, zoom the Main Camera in
							if(hit.transform.name == "BoardCollider" || hit.transform.name == "YellowPlatform" ||
							   hit.transform.name == "BluePlatfrom" || hit.transform.name == "RedPlatform" || hit.transform.name == "GreenPlatform")
							{
								// hitCounter stops a held click from toggling the zoom every
								// frame; ResetHitCounter reopens the toggle 0.25 s later.
								if(hitCounter == 0)
								{
									if(Camera.main == null)
										return;

									zoomInMainCamera = !zoomInMainCamera;

									if(zoomInMainCamera && pawnSelectionTipShowing)
										HidePawnSelectionTip();

									GameObject.Find("Cameras").GetComponent<CameraManager>().ZoomMainCamera(zoomInMainCamera, hit.point);
									hitCounter++;
									StartCoroutine(ResetHitCounter(0.25f));
								}
							}
						}
					}
				}
			}
		}
	}

	void HideTip()
	{
		UIController.UIC.ShowTips(string.Empty, false);

		if(pawnSelectionTipShowing)
			HidePawnSelectionTip();

		if(diceSelectionTipShowing)
			HideDiceSelectionTip();
	}

	IEnumerator ResetHitCounter(float secs)
	{
		yield return new WaitForSeconds(secs);
		hitCounter = 0;
	}

	//begin pawn
	public void BeginPawn(string pawnName)
	{
		// After the begin, whichever die was the six is cleared. With dice (6, 3), first becomes 0
		// and blocksToMove becomes 3; with (2, 6), second becomes 0 and blocksToMove becomes 2.
		if(GameObject.Find(pawnName))
			GameObject.Find(pawnName).GetComponent<Pawn>().Begin();

		// Each begin adds 20 points, against 10 for a move and 100 for a win.
		Score += 20;
		
		//after a begin operation
		if(Player.firstDieValue == 6)
		{
			Player.firstDieValue = 0;//remove it from being counted for subsequent legality checks
			blocksToMove = Player.secondDieValue;
			UpdateDiceValues(false);
		}

		else
		{
			Player.secondDieValue = 0;
			blocksToMove = Player.firstDieValue;
			UpdateDiceValues(true);
		}
	}

	//move pawn 
	public void MovePawn(string pawnName, int blksToMove)
	{
		if(GameObject.Find(pawnName))
		{
			if(GameObject.Find(pawnName).GetComponent<Pawn>().Hidden)
				GameObject.Find(pawnName).GetComponent<Pawn>().Unhide();

			GameObject.Find(pawnName).GetComponent<Pawn>().Move(blksToMove);

			Score += 10;
			
			//remove the player die value whose dice value has been used up. this represents the dice state
			if(blksToMove == Player.firstDieValue)
			{
				Player.firstDieValue = 0;//remove it from being counted for subsequent legality checks
				blocksToMove = Player.secondDieValue;
				UpdateDiceValues(false);
			}

			else if(blksToMove == Player.secondDieValue)
			{
				Player.secondDieValue = 0;
				blocksToMove = Player.firstDieValue;
				UpdateDiceValues(true);
			}
		}
	}
	
	//overridden function is for comppy
	public override void ChooseNextMove(string msg)
	{
		// With a message such as "Exact value required\n", the tip reads "Exact value required"
		// followed by "Choose Next Move" on the next line.
		string nextMoveString = msg+"Choose Next Move";

		if(wonGame)
		{
			if(won != null && GameManager.Inst.SoundOn)
				ut.PlayAudioClip(won, transform.position, 1);
			
			// After the win bonus, GameOver receives this player's name and the Score object is
			// deactivated.
			Score += 100;
			GameManager.Inst.GameOver(name);
			GameObject scr = GameObject.Find("Score");
			if(scr != null)
				scr.SetActive(false);
			
			Display(string.Empty);
			return;
		}
		else
		{
			if(!LegalMovesExist())
			{
				// A zoomed-in camera is zoomed back out before the turn ends, using Vector3.zero
				// as the point.
				if(zoomInMainCamera)
				{
					zoomInMainCamera = !zoomInMainCamera;
					GameObject.Find("Cameras").GetComponent<CameraManager>().ZoomMainCamera(zoomInMainCamera, Vector3.zero);
				}

				EndTurn();
				movePawn = false;
			}
			else
				DisplayTip(nextMoveString);
		}
	}

	private void UpdateHomer()
	{
		// wonGame becomes true on the fourth arrival; Update and ChooseNextMove then take the win
		// path.
		pawnsReachedHome++;
		if(pawnsReachedHome == 4) //4 pawns per human player
			wonGame = true;
	}

	/// <summary>
	/// Clears both shared dice and refreshes this player's die tile, display and score. Unlike
	/// SetTurn, it does not set the turn flag or touch the per-turn counters.
	/// </summary>
	public void SetOpponentPlayerSettings()
	{
		Player.firstDieValue = 0;
		Player.secondDieValue = 0;

		UpdateDiceValues(true);
		SetDieValueTileLocation(ut.GetColorInString(myColor));

		Display("turn");
		Score = score;
	}
}
