/*
 * Sets up a board-game level. Start spawns one player object for each human and computer entry the
 * game manager returns. A coroutine then waits, picks a starting player or colour for the game
 * mode, and calls DecideTurn. DecideTurn sets currentPlayer and turnDecided, and local modes store
 * the name under the PlayerPrefs key "Turn". LateUpdate then sends SetTurn once to the GameObject
 * named after currentPlayer and clears the flag. Compass positions read from scene markers in
 * Start feed GetLookAtDirection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; the LM getter also fills it by searching the scene if it is read before Awake
	/// has run.
	/// </summary>
	private static LevelController lm = null;

	public Transform playerPF;

	private GameManager GM;

	public bool localPlayerTurn;
	private string currentPlayer;

	public bool topView;
	public bool turnDecided;

	#region DIRECTIONAL_VECTORS

	/// <summary>
	/// These stay zero unless UpdateDirectionalVectors finds a marker of that name, so
	/// GetLookAtDirection can return zero for a missing direction.
	/// </summary>
	private Vector3 north = Vector3.zero;
	private Vector3 south = Vector3.zero;
	private Vector3 east = Vector3.zero;
	private Vector3 west = Vector3.zero;

	#endregion

	private Utility ut;
	/// <summary>
	/// Keyed by team colour and filled in Start. Dictionary.Add throws if a human and a computer
	/// entry share a colour.
	/// </summary>
	private Dictionary<Color, string> playingPlayers = new Dictionary<Color, string>();

	//Used for mulitple local players game
	private Color currentPlayerColor = Color.white;

	#region PROPERTIES

	public string CurrentPlayer
	{
		get
		{
			return currentPlayer;
		}
		set
		{
			currentPlayer = value;
		}
	}

	public Vector3 North
	{
		get
		{
			return north;
		}
		set
		{
			north = value;
		}
	}

	public Vector3 South
	{
		get
		{
			return south;
		}
		set
		{
			south = value;
		}
	}

	public Vector3 East
	{
		get
		{
			return east;
		}
		set
		{
			east = value;
		}
	}

	public Vector3 West
	{
		get
		{
			return west;
		}
		set
		{
			west = value;
		}
	}

	public static LevelController LM
	{
		get
		{
			if(lm == null)
			{
				lm = FindObjectOfType(typeof(LevelController)) as LevelController;
				if(lm == null)
					Debug.LogError("Attempt to access instance of LevelController singleton earlier than start or without being attached to a gameobjet");
			}
			return lm;
		}

	}
	
	#endregion

	// Use this for initialization
	void Awake () 
	{
		// Only this component is destroyed, not its GameObject.
		if(lm != null && lm != this)
		{
			Debug.LogError("Cannot have two instances of LevelController singleton. Self destruction in 3...");
			Destroy(this);
			return;
		}

		lm = this;

		// WaitForSeconds uses scaled time, so the 6-second wait in StartTurn lasts 3 real seconds.
		Time.timeScale = 2.0f;
	}
	
	// Start is called just before any of the Update methods is called the first time
	void Start () 
	{
		ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;

		currentPlayer = string.Empty;

		UpdateDirectionalVectors() ;

		localPlayerTurn = false;
		topView = true;
		turnDecided = false;

		Dictionary<Color,string> humanPlayers = new Dictionary<Color, string>();
		Dictionary<Color,string> computerPlayers = new Dictionary<Color, string>();


		GM = GameManager.Inst;

		humanPlayers = GM.GetHumanPlayers();

		computerPlayers = GM.GetCompPlayers();

		UIController.UIC.ActivateUI();

		// Without a prefab, Start returns before StartTurn is started, so no turn is ever decided.
		if(playerPF != null)
		{
			if(humanPlayers.Count > 0)
			{
				foreach(KeyValuePair<Color,string> humanPlayer in humanPlayers)
				{
					GameObject go = null;
					
					go = (Instantiate(playerPF) as Transform).gameObject;
					
					go.name = humanPlayer.Value;
					
					// The prefab needs both a HumanPlayer and a CompPlayer component, because each
					// loop fetches one of them from the same prefab.
					go.GetComponent<HumanPlayer>().ActivatePlayer(humanPlayer.Key, true);
					playingPlayers.Add(humanPlayer.Key, humanPlayer.Value);
				}
			}

			if(computerPlayers.Count > 0)
			{
				foreach(KeyValuePair<Color,string> computerPlayer in computerPlayers)
				{
					GameObject go = null;
					
					go = (Instantiate(playerPF) as Transform).gameObject;
					
					go.name = computerPlayer.Value;
					
					go.GetComponent<CompPlayer>().ActivatePlayer(computerPlayer.Key, false);
					playingPlayers.Add(computerPlayer.Key , computerPlayer.Value);
				}
			}
		}
		else
		{
			Debug.Log("Player prefab not assigned");
			return;
		}

		StartCoroutine("StartTurn");
	}

	IEnumerator StartTurn()
	{

		GameObject tapRoll = GameObject.Find("TapRoll");

		if(tapRoll != null)
		{
			tapRoll.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		}

		// Gives the TapRoll object, moved to the origin above, time on screen before it is hidden.
		yield return new WaitForSeconds(6.0f);

		if(tapRoll != null)
		{
			tapRoll.SetActive(false);
		}
		
		// Non-host internet and localFourPlayer games start from a random colour. localFourPlayer
		// then advances it with GetNextTeamColor in DecideTurn.
		if(GM.State == GameState.local || GM.Host)
		{
			currentPlayer = GM.LocalPlayerName;
		}
		else if(GM.State == GameState.localTwoPlayer)
		{
			// Takes the first key in the dictionary's enumeration order. DecideTurn then swaps it
			// for the colour GM.GetOpponentTeamColor gives, so that colour's player moves first.
			List<Color> teams = new List<Color>(playingPlayers.Keys);
			currentPlayerColor = teams[0];

		}
		else
		{
			currentPlayerColor = GetRandomColor();
		}

		DecideTurn();

		yield break;
	}


	/// <summary>
	/// Decides lead Comp/Human player
	/// </summary>
	public void DecideTurn()
	{
		if(GM.State == GameState.local)
		{
			if(GM.Resume_Game)
			{
				string turnPlayer = string.Empty;

				// With no saved key, turnPlayer stays empty and the local player does not get the
				// turn, unless its name is also empty.
				if(PlayerPrefs.HasKey("Turn"))
				{
					turnPlayer = PlayerPrefs.GetString("Turn");
				}
				else
				{
					Debug.Log("Turn player not found");
				}

				if(turnPlayer == GM.LocalPlayerName)
					localPlayerTurn = true;
				else
					localPlayerTurn = false;
			}
			else
			{
				// Start sets localPlayerTurn false, so the first call of a new game gives the turn
				// to the local human.
				localPlayerTurn = !localPlayerTurn;
			}
			
			// Names the utility rejects as computer names count as human. When several players are
			// of the chosen kind, the last one enumerated becomes currentPlayer.
			foreach(string playerName in playingPlayers.Values)
			{
				if(ut.ValidCompPlayerName(playerName) == false)
				{
					turnDecided = true;
					if(localPlayerTurn)
						currentPlayer = playerName;
				}
				else
				{
					turnDecided = true;
					if(!localPlayerTurn)
						currentPlayer = playerName;
				}
			}

			// Saved so a resumed game can restore whose turn it was.
			PlayerPrefs.SetString("Turn", currentPlayer);
		}
		else if(GM.State == GameState.internetFourPlayer || GM.State == GameState.internetTwoPlayer)
		{
			
			
			// turnDecided is set only when the local player moves, so LateUpdate sends SetTurn
			// only in that case.
			if(currentPlayer == GM.LocalPlayerName)
			{
				turnDecided = true;
				localPlayerTurn = true;
				
			}
			else
			{
				GM.SetOpponentPlayerSettings(currentPlayer);
				
			}
			
			GM.SendCurrentPlayerMessage(currentPlayer);
			
		}
		else if(GM.State == GameState.localTwoPlayer)
		{
			if(GM.Resume_Game)
			{
				currentPlayer = GM.LocalPlayerName;
				// If no player has the local name, currentPlayerColor keeps its earlier value.
				foreach(KeyValuePair<Color,string> player in playingPlayers)
				{
					if(player.Value == currentPlayer)
						currentPlayerColor = player.Key;
				}
			}
			else
			{
				// The colour goes to a string and back so GM can choose the opposing team. The
				// indexer throws KeyNotFoundException if the result is not among playingPlayers.
				string color = ut.GetColorInString(currentPlayerColor);
				color = GM.GetOpponentTeamColor(color);
				currentPlayerColor = ut.GetColorFromString(color);
				currentPlayer = playingPlayers[currentPlayerColor];
			}
			turnDecided = true;
			PlayerPrefs.SetString("Turn", currentPlayer);
		}
		else if(GM.State == GameState.localFourPlayer)
		{
			if(GM.Resume_Game)
			{
				currentPlayer = GM.LocalPlayerName;
				foreach(KeyValuePair<Color,string> player in playingPlayers)
				{
					if(player.Value == currentPlayer)
						currentPlayerColor = player.Key;
				}
			}
			else
			{
				currentPlayerColor = GM.GetNextTeamColor(currentPlayerColor);
				currentPlayer = playingPlayers[currentPlayerColor];
			}
			turnDecided = true;
			PlayerPrefs.SetString("Turn", currentPlayer);
		}
	}

	private Color GetRandomColor()
	{
		Color randomColor = Color.white;

		// The integer Range excludes its upper bound, so randomNum is 1 to 4 and each case is
		// reachable.
		int randomNum = Random.Range(1,5);

		switch(randomNum)
		{
			case 1:
			{
				randomColor = Color.blue;
				break;
			}
			case 2:
			{
				randomColor = Color.red;
				break;
			}
			case 3:
			{
				randomColor = Color.green;
				break;
			}
			case 4:
			{
				randomColor = Color.yellow;
				break;
			}
		}

		return randomColor;
	}

	private void UpdateDirectionalVectors()
	{
		// Each marker is found by its exact object name, and each one is optional.
		GameObject go = GameObject.Find("North");

		if(go != null)
		{
			North = go.transform.position;
		}

		go = GameObject.Find("South");

		if(go != null)
		{
			South = go.transform.position;
		}

		go = GameObject.Find("East");

		if(go != null)
		{
			East = go.transform.position;
		}

		go = GameObject.Find("West");

		if(go != null)
		{
			West = go.transform.position;
		}

	}

	// Update is called  at the end of every frame
	void LateUpdate () 
	{

		// turnDecided stays set, so SetTurn is sent on a later frame once a main camera exists.
		if(Camera.main == null)
		{
			return;
		}

		if (turnDecided == true && topView == true)
		{

			bool turn;

			// In hot-seat modes every player is on this device, so the chosen player always gets
			// an active turn.
			if(GM.State == GameState.localTwoPlayer || GM.State == GameState.localFourPlayer)
			{
				turn = true;
			}
			else
				turn = localPlayerTurn;

			// Needs an object whose name equals currentPlayer, as named in Start. Find returns
			// null otherwise.
			GameObject.Find(currentPlayer).SendMessage("SetTurn", turn);
			turnDecided = false;
		}
	}

	/// <summary>
	/// Maps a board square index and a colour name to a facing. Each colour is a quarter turn from
	/// the others, so on one square the four pawns face four different ways. For example, index 3
	/// gives Blue East, Red North, Yellow South and Green West.
	/// </summary>
	public Vector3 GetLookAtDirection(int index, string pawnColor)
	{
		Vector3 lookAtVector = Vector3.zero;
		
		// All indices up to 57 fall in exactly one branch. Index 58 and above, or a colour other
		// than "Blue", "Red", "Yellow" or "Green", returns Vector3.zero.
		if(((index > -5) && (index < 0)) || ((index > 12) && (index < 19)) || ((index == 25)) || ((index > 31) && (index < 38)) || (index < -4))
		{
			// These checks are not chained with else, but the colour names differ, so at most one
			// of them matches.
			if(pawnColor == "Blue")
				lookAtVector = South;
			
			if(pawnColor == "Red")
				lookAtVector = East;
			
			if(pawnColor == "Yellow")
				lookAtVector = West;
			
			if(pawnColor == "Green")
				lookAtVector = North;
		}
		else if(((index > -1) && (index < 6)) || ((index > 18) && (index < 25)) || (index == 12) || ((index > 50) && (index < 58)))
		{
			if(pawnColor == "Blue")
				lookAtVector = East;
			
			if(pawnColor == "Red")
				lookAtVector = North;
			
			if(pawnColor == "Yellow")
				lookAtVector = South;
			
			if(pawnColor == "Green")
				lookAtVector = West;
		}
		else if(((index > 5) && (index < 12)) || ((index > 38) && (index < 45)))
		{
			if(pawnColor == "Blue")
				lookAtVector = North;
			
			if(pawnColor == "Red")
				lookAtVector = West;
			
			if(pawnColor == "Yellow")
				lookAtVector = East;
			
			if(pawnColor == "Green")
				lookAtVector = South;
		}
		else if(((index > 25) && (index < 32)) || (index == 38) || ((index > 44) && (index < 51)))
		{
			if(pawnColor == "Blue")
				lookAtVector = West;
			
			if(pawnColor == "Red")
				lookAtVector = South;
			
			if(pawnColor == "Yellow")
				lookAtVector = North;
			
			if(pawnColor == "Green")
				lookAtVector = East;
		}

		return lookAtVector;
	}
}
