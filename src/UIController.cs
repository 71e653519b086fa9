using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scoreboard facade for the four team colours. Every public method takes the colour as "Blue",
/// "Red", "Yellow" or "Green"; any other string, including null, falls through the switch and does
/// nothing.
/// </summary>
public class UIController : MonoBehaviour {
	
	private static UIController uic = null;
	
	/// <summary>
	/// Lazily finds the instance in the scene on first access. Returns null, after logging an
	/// error, if no UIController is in the scene yet.
	/// </summary>
	public static UIController UIC {
		get {
			if(uic == null)
			{
				uic = (UIController)FindObjectOfType (typeof(UIController));
				if(uic == null)
				{
					Debug.LogError("Attempt to access instance of UIController singleton earlier than start or without being attached to a gameobjet");
				}
			}
			
			return uic;
		}
	}
	
	void Awake()
	{
		// A second copy removes only this component, not its GameObject, and the first instance
		// stays the singleton. The first may already be cached here by an earlier read of UIC.
		if(uic != null && uic != this)
		{
			Debug.LogError("Cannot have two instances of UIController singleton. Self destruction in 3...");
			Destroy(this);
			return;
		}
		
		uic = this;
	}
	
	//Die related game objects
	private static GameObject blueDieOne;
	private static GameObject blueDieTwo;
	private static GameObject redDieOne;
	private static GameObject redDieTwo;
	private static GameObject yellowDieOne;
	private static GameObject yellowDieTwo;
	private static GameObject greenDieOne;
	private static GameObject greenDieTwo;
	
	//Die related script components
	private static DieValue scriptBlueDieValue1;
	private static DieValue scriptBlueDieValue2;
	private static DieValue scriptRedDieValue1;
	private static DieValue scriptRedDieValue2;
	private static DieValue scriptYellowDieValue1;
	private static DieValue scriptYellowDieValue2;
	private static DieValue scriptGreenDieValue1;
	private static DieValue scriptGreenDieValue2;
	
	
	//Score board text game objects
	private static GameObject bluePlayer;
	private static GameObject blueScore;
	private static GameObject redPlayer;
	private static GameObject redScore;
	private static GameObject yellowPlayer;
	private static GameObject yellowScore;
	private static GameObject greenPlayer;
	private static GameObject greenScore;
	
	
	//Score board text label components
	private static UILabel lblBluePlayer;
	private static UILabel lblBlueScore;
	private static UILabel lblRedPlayer;
	private static UILabel lblRedScore;
	private static UILabel lblYellowPlayer;
	private static UILabel lblYellowScore;
	private static UILabel lblGreenPlayer;
	private static UILabel lblGreenScore;

	
	
	//Score board display panel game objects
	private static GameObject bluePanel;
	private static GameObject redPanel;
	private static GameObject yellowPanel;
	private static GameObject greenPanel;
	
	//Score board display panel components
	private static ShowScoreDiePanel scriptBluePanel;
	private static ShowScoreDiePanel scriptRedPanel;
	private static ShowScoreDiePanel scriptYellowPanel;
	private static ShowScoreDiePanel scriptGreenPanel;
	
	
	
	
	/// <summary>
	/// Starts as "White", a colour no switch handles, so the first SetScorePanel call hides nothing
	/// and only shows the new panel.
	/// </summary>
	private static string previousPlayerTeamColor;
	
	private static GameObject tapPawnPanel;
	
	private static TapPawn tapPawnScript;
	
	private static GameObject tipsPanel;
	
	private static ShowTips tipsScript;
	
	private static GameObject resultPanel;
	
	private static GameOver gOverScript;


	/// <summary>
	/// Updates the dice values on the display for the player's turn
	/// </summary>
	/// <param name='clr'>
	/// Payer team color
	/// </param>
	/// <param name='firstSelect'>
	/// Determines which die icon will be highlighted. true = first die,
	/// false = the second die.
	/// </param>
	/// <param name='dieValue1'>
	/// Die face value for first die
	/// </param>
	/// <param name='dieValue2'>
	/// Die face value for the second die.
	/// </param>
	public void UpdateDiceValues(string clr, bool firstSelect, int dieValue1, int dieValue2)
	{
		// The two dice always get opposite highlight flags, so exactly one die of the pair is
		// marked as selected.
		switch(clr)
		{
			case "Blue":
				if(scriptBlueDieValue1 != null)
				{
					scriptBlueDieValue1.UpdateDieValue(dieValue1, firstSelect);
				}
				else
				{
					Debug.Log ("scriptBlueDieValue1 not found");
				}
				
				if(scriptBlueDieValue2 != null)
				{
					scriptBlueDieValue2.UpdateDieValue(dieValue2, !firstSelect);
				}
				else
				{
					Debug.Log ("scriptBlueDieValue2 not found");
				}
			break;
			
			
			case "Red":
				if(scriptRedDieValue1 != null)
				{
					scriptRedDieValue1.UpdateDieValue(dieValue1, firstSelect);
				}
				else
				{
					Debug.Log ("scriptRedDieValue1 not found");
				}
				
				if(scriptRedDieValue2 != null)
				{
					scriptRedDieValue2.UpdateDieValue(dieValue2, !firstSelect);
				}
				else
				{
					Debug.Log ("scriptRedDieValue2 not found");
				}
				
			break;
			
			
			case "Yellow":
				if(scriptYellowDieValue1 != null)
				{
					scriptYellowDieValue1.UpdateDieValue(dieValue1, firstSelect);
				}
				else
				{
					Debug.Log ("scriptYellowDieValue1 not found");
				}
				
				if(scriptYellowDieValue2 != null)
				{
					scriptYellowDieValue2.UpdateDieValue(dieValue2, !firstSelect);
				}
				else
				{
					Debug.Log ("scriptYellowDieValue2 not found");
				}			
				
			break;
			
			case "Green":
				if(scriptGreenDieValue1 != null)
				{
					scriptGreenDieValue1.UpdateDieValue(dieValue1, firstSelect);
				}
				else
				{
					Debug.Log ("scriptGreenDieValue1 not found");
				}
				
				if(scriptGreenDieValue2 != null)
				{
					scriptGreenDieValue2.UpdateDieValue(dieValue2, !firstSelect);
				}
				else
				{
					Debug.Log ("scriptGreenDieValue2 not found");
				}
				
			break;
		}
	}


	/// <summary>
	/// Shows and hides the selected dice highlight on the score board for
	/// the player's turn
	/// </summary>
	/// <param name='clr'>
	/// Payer team color
	/// </param>
	public void SetScorePanel(string clr)
	{
		// Calling again with the same colour changes nothing. The old panel is hidden before the
		// new one is shown, so two highlights are never on at once.
		if(previousPlayerTeamColor != clr)
		{
			HideScorePanel(previousPlayerTeamColor);
			ShowScorePanel(clr);
			previousPlayerTeamColor = clr;
		}
		
		
	}
	
	/// <summary>
	/// Activates the selected dice highlight on the score board for
	/// the player's turn
	/// </summary>
	/// <param name='clr'>
	/// Payer team color
	/// </param>
	private void ShowScorePanel(string clr)
	{
		switch(clr)
		{
			case "Blue":
				if(scriptBluePanel != null)
				{
					scriptBluePanel.ShowPanel(true);
				}
				else
				{
					Debug.Log ("scriptBluePanel not found");
				}
				
			break;
			
			
			case "Red":
				if(scriptRedPanel != null)
				{
					scriptRedPanel.ShowPanel(true);
				}
				else
				{
					Debug.Log ("scriptRedPanel not found");
				}
				
			break;
			
			
			case "Yellow":
				if(scriptYellowPanel != null)
				{
					scriptYellowPanel.ShowPanel(true);
				}
				else
				{
					Debug.Log ("scriptYellowPanel not found");
				}
			break;
			
			case "Green":
				if(scriptGreenPanel != null)
				{
					scriptGreenPanel.ShowPanel(true);
				}
				else
				{
					Debug.Log ("scriptGreenPanel not found");
				}
				
			break;
		}
	}
	
	/// <summary>
	/// Hides the selected dice highlight on the score board for
	/// the previous player's turn
	/// </summary>
	/// <param name='clr'>
	/// Payer team color
	/// </param>
	private void HideScorePanel(string clr)
	{
		switch(clr)
		{
			case "Blue":
				if(scriptBluePanel != null)
				{
					scriptBluePanel.ShowPanel(false);
				}
				else
				{
					Debug.Log ("scriptBluePanel not found");
				}
				
			break;
			
			
			case "Red":
				if(scriptRedPanel != null)
				{
					scriptRedPanel.ShowPanel(false);
				}
				else
				{
					Debug.Log ("scriptRedPanel not found");
				}
				
			break;
			
			
			case "Yellow":
				if(scriptYellowPanel != null)
				{
					scriptYellowPanel.ShowPanel(false);
				}
				else
				{
					Debug.Log ("scriptYellowPanel not found");
				}
			break;
			
			case "Green":
				if(scriptGreenPanel != null)
				{
					scriptGreenPanel.ShowPanel(false);
				}
				else
				{
					Debug.Log ("scriptGreenPanel not found");
				}
				
			break;
		}
	}

	
	/// <summary>
	/// Updates the score displayed for a player
	/// </summary>
	/// <param name='clr'>
	/// Payer team color
	/// </param>
	/// <param name='score'>
	/// Player's score
	/// </param>
	public void UpdateScore(string clr, int score)
	{
		switch(clr)
		{
			case "Blue":
				if(lblBlueScore != null)
				{
					
					// Shows the score with a fixed prefix, for example a score of 12 reads "Score:
					// 12".
					lblBlueScore.text = "Score: " + score.ToString();
				}
				else
				{
					Debug.Log ("lblBlueScore not found");
				}
				
			break;
			
			
			case "Red":
				if(lblRedScore != null)
				{
					lblRedScore.text = "Score: " + score.ToString();
				}
				else
				{
					Debug.Log ("lblRedScore not found");
				}
				
			break;
			
			
			case "Yellow":
				if(lblYellowScore != null)
				{
					lblYellowScore.text = "Score: " + score.ToString();
				}
				else
				{
					Debug.Log ("lblYellowScore not found");
				}
				
			break;
			
			
			case "Green":
				if(lblGreenScore != null)
				{
					lblGreenScore.text = "Score: " + score.ToString();
				}
				else
				{
					Debug.Log ("lblGreenScore not found");
				}
				
			break;
		}
	}
	
	
	/// <summary>
	/// Shows a message on the scoreboard of the given player
	/// </summary>
	/// <param name='clr'>
	/// Team color of the player whose scoreboard shows the message.
	/// </param>
	/// <param name='msg'>
	/// Message to be displayed
	/// </param>
	public void DisplayMessage(string clr, string msg)
	{
		switch(clr)
		{
			case "Blue":
				if(lblBluePlayer != null)
				{
					lblBluePlayer.text = msg;
				}
				else
				{
					Debug.Log ("lblBluePlayer not found");
				}
			break;
			
			case "Red":
				if(lblRedPlayer != null)
				{
					lblRedPlayer.text = msg;
				}
				else
				{
					Debug.Log ("lblRedPlayer not found");
				}
			break;
			
			case "Yellow":
				if(lblYellowPlayer != null)
				{
					lblYellowPlayer.text = msg;
				}
				else
				{
					Debug.Log ("lblYellowPlayer not found");
				}
			break;
			
			case "Green":
				if(lblGreenPlayer != null)
				{
					lblGreenPlayer.text = msg;
				}
				else
				{
					Debug.Log ("lblGreenPlayer not found");
				}
			break;
		}
	}
	
	
	/// <summary>
	/// Show tap hand gesture animation under the dice values displayed on
	/// the scoreboard
	/// </summary>
	/// <param name='clr'>
	/// Team color of player whose turn it is.
	/// </param>
	public void ShowSelectDieValue(string clr, bool sh)
	{
		// The sh flag is passed straight through, so the same call both shows and hides the tap
		// hand.
		switch(clr)
		{
			case "Blue":
				if(scriptBluePanel != null)
				{
					scriptBluePanel.ShowTapHand(sh);
				}
				else
				{
					Debug.Log ("scriptBluePanel not found");
				}
				
			break;
			
			
			case "Red":
				if(scriptRedPanel != null)
				{
					scriptRedPanel.ShowTapHand(sh);
				}
				else
				{
					Debug.Log ("scriptRedPanel not found");
				}
				
			break;
			
			
			case "Yellow":
				if(scriptYellowPanel != null)
				{
					scriptYellowPanel.ShowTapHand(sh);
				}
				else
				{
					Debug.Log ("scriptYellowPanel not found");
				}
			break;
			
			case "Green":
				if(scriptGreenPanel != null)
				{
					scriptGreenPanel.ShowTapHand(sh);
				}
				else
				{
					Debug.Log ("scriptGreenPanel not found");
				}
				
			break;
		}
	}
	
	/// <summary>
	/// Shows the tap pawn tip panel to guide users if they have trouble selection
	/// pawns which have moved out of bounds.
	/// </summary>
	/// <param name='teamColor'>
	/// User's team color
	/// </param>
	/// <param name='shw'>
	/// true for show tip panel, false otherwise
	/// </param>
	public void ShowTapPawnTipPanel(string teamColor, bool shw)
	{
		// Pawn tips are drawn by the TapPawn component, which takes the team colour. General tips
		// go to ShowTips instead.
		if(tapPawnScript != null)
		{
			tapPawnScript.ShowTapPawnTip(teamColor, shw);
			
		}
		else
		{
			Debug.Log ("Component TapPawn not found");
		}
	}
	
	/// <summary>
	/// Shows the tips panel to guide users if they have trouble
	/// </summary>
	/// <param name='tip'>
	/// Contains the tip to be displayed
	/// </param>
	/// <param name='shw'>
	/// true for show tip panel, false otherwise
	/// </param>
	public void ShowTips(string tip, bool shw)
	{
		if(tipsScript != null)
		{
			tipsScript.DisplayTip(tip, shw);
		}
		else
		{
			Debug.Log ("Component ShowTips not found");
		}
	}
	
	/// <summary>
	/// Shows the result panel for local multiplayer games
	/// </summary>
	/// <param name='winner'>
	/// Team color of the winner
	/// </param>
	/// <param name='playersNScores'>
	/// Collection of each player team color and their corresponding score
	/// </param>
	public void ShowResultPanel(string winner, Dictionary<string, int> playersNScores)
	{
		// The dictionary is handed on unchanged, so its keys must use the same colour strings as
		// the rest of this class.
		if(gOverScript != null)
		{
			gOverScript.ShowResult(winner, playersNScores);
		}
		else
		{
			Debug.Log ("GameOver Component not found " + name);
		}
	}



/// <summary>
/// Initializes all the variables for the Main Game Objects
/// </summary>
	public void ActivateUI()
	{
		// Must run after the scoreboard objects are active in the scene, because GameObject.Find
		// skips inactive objects. A missing object only logs a message, and the matching UI call
		// later logs "not found" instead of throwing.
		previousPlayerTeamColor = "White";
		
		//Initialize scoreboard-text-related variables
		bluePlayer = GameObject.Find("LblBluPlayerTurn");
		
		if(bluePlayer == null)
		{
			Debug.Log ("LblBluPlayerTurn not found");
		}
		else
		{
			// The UILabel is taken only when it exists. Otherwise the cached label keeps its
			// previous value, which may come from an earlier ActivateUI call.
			if (bluePlayer.GetComponent<UILabel>())
			{
				lblBluePlayer = bluePlayer.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("bluePlayer.GetComponent<UILabel>() not found");
			}
		}
		
	    redPlayer = GameObject.Find("LblRedPlayerTurn");
		
		if(redPlayer == null)
		{
			Debug.Log ("LblRedPlayerTurn not found");
		}
		else
		{
			if (redPlayer.GetComponent<UILabel>())
			{
				lblRedPlayer = redPlayer.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("redPlayer.GetComponent<UILabel>() not found");
			}
		}
		
		yellowPlayer = GameObject.Find("LblYellowPlayerTurn");
		
		if(yellowPlayer == null)
		{
			Debug.Log ("LblYellowPlayerTurn not found");
		}
		else
		{
			if (yellowPlayer.GetComponent<UILabel>())
			{
				lblYellowPlayer = yellowPlayer.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("yellowPlayer.GetComponent<UILabel>() not found");
			}
		}
		
		
		greenPlayer = GameObject.Find("LblGreenPlayerTurn");
		
		if(greenPlayer == null)
		{
			Debug.Log ("LblGreenPlayerTurn not found");
		}
		else
		{
			if (greenPlayer.GetComponent<UILabel>())
			{
				lblGreenPlayer = greenPlayer.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("greenPlayer.GetComponent<UILabel>() not found");
			}
		}
		
		blueScore = GameObject.Find("LblBluPlayerScore");
		
		if(blueScore == null)
		{
			Debug.Log ("LblBluPlayerScore not found");
		}
		else
		{
			if (blueScore.GetComponent<UILabel>())
			{
				lblBlueScore = blueScore.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("blueScore.GetComponent<UILabel>() not found");
			}
		}
		
	    redScore = GameObject.Find("LblRedPlayerScore");
		
		if(redScore == null)
		{
			Debug.Log ("LblRedPlayerScore not found");
		}
		else
		{
			if (redScore.GetComponent<UILabel>())
			{
				lblRedScore = redScore.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("redScore.GetComponent<UILabel>() not found");
			}
		}
		
		yellowScore = GameObject.Find("LblYellowPlayerScore");
		
		if(yellowScore == null)
		{
			Debug.Log ("LblYellowPlayerScore not found");
		}
		else
		{
			if (yellowScore.GetComponent<UILabel>())
			{
				lblYellowScore = yellowScore.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("yellowScore.GetComponent<UILabel>() not found");
			}
		}
		
		
		greenScore = GameObject.Find("LblGreenPlayerScore");
		
		if(greenScore == null)
		{
			Debug.Log ("LblGreenPlayerScore not found");
		}
		else
		{
			if (greenScore.GetComponent<UILabel>())
			{
				lblGreenScore = greenScore.GetComponent<UILabel>();
			}
			else
			{
				Debug.Log ("greenScore.GetComponent<UILabel>() not found");
			}
		}
		
		
		//Initialize die-based game object and script component variables
		blueDieOne = GameObject.Find("BlueDieValueOne");
		blueDieTwo = GameObject.Find("BlueDieValueTwo");
		
		// Neither die script of a colour is set unless both die objects are found.
		if(blueDieOne != null && blueDieTwo != null)
		{
			if (blueDieOne.GetComponent<DieValue>())
			{
				scriptBlueDieValue1 = blueDieOne.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("blueDieOne.GetComponent<DieValue>() not found");
			}
			
			if (blueDieTwo.GetComponent<DieValue>())
			{
				scriptBlueDieValue2 = blueDieTwo.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("blueDieTwo.GetComponent<DieValue>() not found");
			}
		}
		else
		{
			Debug.Log ("blueDieOne or blueDieTwo game object not found");
		}
		
		redDieOne = GameObject.Find("RedDieValueOne");
		redDieTwo = GameObject.Find("RedDieValueTwo");
		
		if(redDieOne != null && redDieTwo != null)
		{
			if (redDieOne.GetComponent<DieValue>())
			{
				scriptRedDieValue1 = redDieOne.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("redDieOne.GetComponent<DieValue>() not found");
			}
			
			if (redDieTwo.GetComponent<DieValue>())
			{
				scriptRedDieValue2 = redDieTwo.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("redDieTwo.GetComponent<DieValue>() not found");
			}
		}
		else
		{
			Debug.Log ("redDieOne or redDieTwo game object not found");
		}
		
		yellowDieOne = GameObject.Find("YellowDieValueOne");
		yellowDieTwo = GameObject.Find("YellowDieValueTwo");
		
		if(yellowDieOne != null && yellowDieTwo != null)
		{
			if (yellowDieOne.GetComponent<DieValue>())
			{
				scriptYellowDieValue1 = yellowDieOne.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("yellowDieOne.GetComponent<DieValue>() not found");
			}
			
			if (yellowDieTwo.GetComponent<DieValue>())
			{
				scriptYellowDieValue2 = yellowDieTwo.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("yellowDieTwo.GetComponent<DieValue>() not found");
			}
		}
		else
		{
			Debug.Log ("yellowDieOne or yellowDieTwo game object not assigned");
		}
		
		greenDieOne = GameObject.Find("GreenDieValueOne");
		greenDieTwo = GameObject.Find("GreenDieValueTwo");
		
		if(greenDieOne != null && greenDieTwo != null)
		{
			if (greenDieOne.GetComponent<DieValue>())
			{
				scriptGreenDieValue1 = greenDieOne.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("greenDieOne.GetComponent<DieValue>() not found");
			}
			
			if (greenDieTwo.GetComponent<DieValue>())
			{
				scriptGreenDieValue2 = greenDieTwo.GetComponent<DieValue>();
			}
			else
			{
				Debug.Log ("greenDieTwo.GetComponent<DieValue>() not found");
			}
		}
		else
		{
			Debug.Log ("greenDieOne or greenDieTwo game object not assigned");
		}
		
		
		//initialize scoreboard panel highlight variables
		bluePanel = GameObject.Find("BlueOffset");
		
		if(bluePanel != null)
		{
			if (bluePanel.GetComponent<ShowScoreDiePanel>())
			{
				scriptBluePanel = bluePanel.GetComponent<ShowScoreDiePanel>();
			}
			else
			{
				Debug.Log ("bluePanel.GetComponent<ShowScoreDiePanel>() not found");
			}
		}
		else
		{
			Debug.Log ("bluePanel not found");
		}
		
		redPanel = GameObject.Find("RedOffset");
		
		if(redPanel != null)
		{
			if (redPanel.GetComponent<ShowScoreDiePanel>())
			{
				scriptRedPanel = redPanel.GetComponent<ShowScoreDiePanel>();
			}
			else
			{
				Debug.Log ("redPanel.GetComponent<ShowScoreDiePanel>() not found");
			}
		}
		else
		{
			Debug.Log ("redPanel not found");
		}
		
		yellowPanel = GameObject.Find("YellowOffset");
		
		if(yellowPanel != null)
		{
			if (yellowPanel.GetComponent<ShowScoreDiePanel>())
			{
				scriptYellowPanel = yellowPanel.GetComponent<ShowScoreDiePanel>();
			}
			else
			{
				Debug.Log ("yellowPanel.GetComponent<ShowScoreDiePanel>() not found");
			}
		}
		else
		{
			Debug.Log ("yellowPanel not found");
		}
		
		
		greenPanel = GameObject.Find("GreenOffset");
		
		if(greenPanel != null)
		{
			if (greenPanel.GetComponent<ShowScoreDiePanel>())
			{
				scriptGreenPanel = greenPanel.GetComponent<ShowScoreDiePanel>();
			}
			else
			{
				Debug.Log ("greenPanel.GetComponent<ShowScoreDiePanel>() not found");
			}
		}
		else
		{
			Debug.Log ("greenPanel not assigned");
		}
		
		//Initialize game object and script variables for Tip panel that guides users who 
		//have trouble selecting a pawn that is out of bounds
		tapPawnPanel = GameObject.Find("TapPawn");
		
		if(tapPawnPanel == null)
		{
			Debug.Log ("GO TapPawn not found");
		}
		else
		{
			tapPawnScript = tapPawnPanel.GetComponent<TapPawn>();
			
			if(tapPawnScript == null)
			{
				Debug.Log ("Component TapPawn not found");
			}
		}

		
		tipsPanel = GameObject.Find("Tips");
		
		if(tipsPanel == null)
		{
			Debug.Log ("GO Tips not found");
		}
		else
		{
			// Unlike the other lookups, a missing ShowTips component is not logged here. It is
			// reported only when ShowTips is called.
			tipsScript = tipsPanel.GetComponent<ShowTips>();
		}
		
		//Game specific initializations
		resultPanel = GameObject.Find("ResultPanel");		
		
		if(resultPanel == null)
		{
			Debug.Log ("Object ResultPanel not found for " + name);
		}
		else
		{
			gOverScript = resultPanel.GetComponent<GameOver>();
			if(gOverScript == null)
			{
				Debug.Log ("Component GameOver not found in ResultPanel");
			}
		}		
 	}

}
