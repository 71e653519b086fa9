/*
 * Keeps one GameManager alive across scene loads that holds the session's settings, game mode and
 * player lists, and carries multiplayer messages between peers. Start reads the audio and tip
 * settings from PlayerPrefs, and the property setters write them back. Play builds the player
 * dictionaries from the local choice before loading the level, while ResumeGame rebuilds them from
 * saved PlayerPrefs keys. Outgoing messages go through MatchService.Send as comma-separated
 * strings. Incoming ones are split and dispatched on their first field to player objects, the
 * result panel or the "StoneWall" scene. Quitting, pausing and Escape record "GameCompleted" from
 * gameOver outside the "Menu" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Optional on-screen log text. Each place that writes to it checks it for null first, and
    /// HideDCLog runs only after ShowDCLog has done that check.
    /// </summary>
    public GUIText err;

    /// <summary>
    /// Current game mode. Play, AddOpponentPlayer, AssignTeamToOpponentPlayers and GameOver branch
    /// on it, and ResumeGame restores it from the saved "State" value.
    /// </summary>
    private GameState state;
    private bool musicOn;
    private bool gameTipOn;
    private bool soundOn;
    private bool naijaSoundOn;
    private bool voiceMute;
    private bool isVOIPAllowed;
    private bool inGameMenuTouched;
    /// <summary>
    /// True when this device hosts an internet game. Play then assigns opponent teams, and
    /// InviteeLoadGame treats receiving host data while this is true as a second host.
    /// </summary>
    private bool host;
    private bool panelSelected;
    private bool gameOver;
    /// <summary>
    /// Guards the failure paths of InviteeLoadGame and the "LevelIncorrect" and "Error" messages,
    /// which do nothing while it is false. Awake clears it.
    /// </summary>
    private bool mpGameOn;
    /// <summary>
    /// Both resume flags are set by ResumeGame and cleared by Start and Play, so a fresh game
    /// started with Play never reports itself as resumed.
    /// </summary>
    private bool resumeGame;
    private bool resumedGame;
    private bool multiPlayersDataAdded;
    /// <summary>
    /// Set by Quit. Update then calls Application.Quit again on every later frame while it stays
    /// true.
    /// </summary>
    private bool isQuitting;

    /// <summary>
    /// Set by Awake, cleared by OnApplicationQuit, and refilled on demand by the Inst getter.
    /// </summary>
    private static GameManager inst = null;

    /// <summary>
    /// Human players keyed by team colour, so each colour holds at most one name. AddHumanPlayer
    /// keeps the first name given for a colour.
    /// </summary>
    private Dictionary<Color, string> humanPlayers = new Dictionary<Color, string>();
    /// <summary>
    /// Computer opponents, filled only in single mode by AddOpponentPlayer or ResumeGame.
    /// ClearAllPlayers leaves it untouched.
    /// </summary>
    private Dictionary<Color, string> compPlayers = new Dictionary<Color, string>();
    private Color localPlayerColor;
    private string localPlayerName = string.Empty;
    private string localPlayerID = string.Empty;
    /// <summary>
    /// Helper for colour and string conversion, validation and audio, created in Start. Methods
    /// that use it, such as PlayButtonSound, ResumeGame and InviteeLoadGame, need Start to have run
    /// first.
    /// </summary>
    private Utility ut;
    /// <summary>
    /// Scene object named "ShowGCInviteeMessage", found in Start. It must carry a TextMesh and a
    /// MeshRenderer for ShowInviteeMessage and InviteeLoadGame.
    /// </summary>
    private GameObject inviteeMessage;
    
    /// <summary>
    /// Holds the last error text from AssignTeamToOpponentPlayers; only the player-count branch
    /// passes it on to ShowDCLog.
    /// </summary>
    private string texts;
    private string levelToPlay;
    private string panelInShow;
    /// <summary>
    /// Shown through GoToStoneWall when a host receives host data.
    /// </summary>
    private string twoHost = "\nThe game cannot have two host.";

    static private Dictionary<string, int> cf;
    static private Dictionary<string, int> cg;
    static private Dictionary<string, int> ci;

    public AudioClip clickSound;

    /// <summary>
    /// Ad settings are passed once to AdvertisementHandler.Instantiate in Start, outside the
    /// editor. The matching properties below only change these fields.
    /// </summary>
    [SerializeField]
    private string m_publisherId = "ca-app-pub-0000000000000000/0000000000";
    [SerializeField]
    private AdvertisementHandler.AdvSize m_advSize = AdvertisementHandler.AdvSize.SMART_BANNER;
    [SerializeField]
    private AdvertisementHandler.AdvOrientation m_orientation = AdvertisementHandler.AdvOrientation.HORIZONTAL;
    [SerializeField]
    private AdvertisementHandler.Position m_positionOne = AdvertisementHandler.Position.BOTTOM;
    [SerializeField]
    private AdvertisementHandler.Position m_positionTwo = AdvertisementHandler.Position.CENTER_HORIZONTAL;
    [SerializeField]
    private bool m_isTesting = false;
    [SerializeField]
    private string m_testDeviceId = "TEST-DEVICE-ID";
    [SerializeField]
    private AdvertisementHandler.AnimationInType m_animationInType = AdvertisementHandler.AnimationInType.FANCY_FADE_IN;
    [SerializeField]
    private AdvertisementHandler.AnimationOutType m_animationOutType = AdvertisementHandler.AnimationOutType.FADE_OUT;
    [SerializeField]
    private AdvertisementHandler.LevelOfDebug m_levelOfDebug = AdvertisementHandler.LevelOfDebug.LOW;

    /// <summary>
    /// The setter also saves the state under "State" for ResumeGame. Writes to the field directly,
    /// as in Start, ResumeGame and InviteeLoadGame, leave the saved value unchanged.
    /// </summary>
    public GameState State { get { return state; } set { state = value; PlayerPrefs.SetInt("State", (int)state); } }
    public bool Host { get { return host; } set { host = value; } }
    public bool MPGameOn { get { return mpGameOn; } set { mpGameOn = value; } }
    public bool Game_Over { get { return gameOver; } set { gameOver = value; } }
    public string PanelInShow { get { return panelInShow; } set { panelInShow = value; } }
    public string LocalPlayerName { get { return localPlayerName; } set { localPlayerName = value; } }
    public string LocalPlayerID { get { return localPlayerID; } set { localPlayerID = value; } }
    public Color LocalPlayerColor { get { return localPlayerColor; } set { localPlayerColor = value; } }
    public string LevelToPlay { get { return levelToPlay; } set { levelToPlay = value; } }
    public bool PanelSelected { get { return panelSelected; } set { panelSelected = value; } }
    public bool Resume_Game { get { return resumeGame; } set { resumeGame = value; } }
    public bool Resumed_Game { get { return resumedGame; } set { resumedGame = value; } }
    public bool MultiPlayersDataAdded { get { return multiPlayersDataAdded; } set { multiPlayersDataAdded = value; } }
    /// <summary>
    /// The setter saves the value as bool.ToString text ("True" or "False"), which
    /// GetSettingsFromSystem compares with bool.TrueString. It then tells the "BackGroundMusic"
    /// object, when one exists, to start or stop.
    /// </summary>
    public bool MusicOn
    {
        get
        {
            return musicOn;
        }
        set
        {
            musicOn = value;
            PlayerPrefs.SetString("musicOn", musicOn.ToString());
            if (GameObject.Find("BackGroundMusic"))
            {
                GameObject.Find("BackGroundMusic").GetComponent<PlayMusic>().PlayMusicNow(musicOn);
            }
        }
    }

    /// <summary>
    /// Saved in the same "True"/"False" text form as MusicOn, with no other side effect. SoundOn
    /// and NaijaSoundOn below work the same way.
    /// </summary>
    public bool GameTipOn
    {
        get
        {
            return gameTipOn;
        }
        set
        {
            gameTipOn = value;
            PlayerPrefs.SetString("gameTipOn", gameTipOn.ToString());
        }
    }

    public bool SoundOn
    {
        get
        {
            return soundOn;
        }
        set
        {
            soundOn = value;
            PlayerPrefs.SetString("soundOn", soundOn.ToString());
        }
    }

    public bool NaijaSoundOn
    {
        get
        {
            return naijaSoundOn;
        }
        set
        {
            naijaSoundOn = value;
            PlayerPrefs.SetString("naijaSoundOn", naijaSoundOn.ToString());
        }
    }

    /// <summary>
    /// Start sets the field to true. UpdateReceivedMessage uses it to choose the text for a
    /// "VCEnabled" message.
    /// </summary>
    public bool VoiceMute { get { return voiceMute; } }
    public bool IsVOIPAllowed {
        get { return isVOIPAllowed; }
        set { isVOIPAllowed = value; }
    }
    public bool InGameMenuTouched {
        get { return inGameMenuTouched; }
        set { inGameMenuTouched = value; }
    }

    public string PublisherId { get { return m_publisherId; } set { m_publisherId = value; } }
    public AdvertisementHandler.AdvSize AdvSize { get { return m_advSize; } set { m_advSize = value; } }
    public AdvertisementHandler.AdvOrientation Orientation { get { return m_orientation; } set { m_orientation = value; } }
    public AdvertisementHandler.Position PositionOne { get { return m_positionOne; } set { m_positionOne = value; } }
    public AdvertisementHandler.Position PositionTwo { get { return m_positionTwo; } set { m_positionTwo = value; } }
    public bool IsTesting { get { return m_isTesting; } set { m_isTesting = value; } }
    public string TestDeviceId { get { return m_testDeviceId; } set { m_testDeviceId = value; } }
    public AdvertisementHandler.AnimationInType AnimationInType { get { return m_animationInType; } set { m_animationInType = value; } }
    public AdvertisementHandler.AnimationOutType AnimationOutType { get { return m_animationOutType; } set { m_animationOutType = value; } }
    public AdvertisementHandler.LevelOfDebug LevelOfDebug { get { return m_levelOfDebug; } set { m_levelOfDebug = value; } }

    /// <summary>
    /// Falls back to searching the scene when accessed before Awake. It returns null, after
    /// logging, if no GameManager exists. Static callers such as InviteeLoadGame dereference it
    /// without a check.
    /// </summary>
    public static GameManager Inst
    {
        // The getter searches the scene only while inst is null, so after Awake or the first
        // successful search it returns the stored instance.
        get
        {
            if (inst == null)
            {
                inst = FindObjectOfType(typeof(GameManager)) as GameManager;
                if (inst == null)
                {
                    Debug.LogError("Attempt to access instance of GameMangaer singleton earlier than start or without being attached to a gameobjet");
                }
            }
            return inst;
        }
    }

    /// <summary>
    /// A second instance removes only its own component with Destroy(this) and returns before
    /// touching inst, so the first instance stays the singleton. DontDestroyOnLoad keeps the
    /// surviving one through scene changes, and the screen is kept from sleeping for the whole
    /// session.
    /// </summary>
    void Awake()
    {
        if (inst != null && inst != this)
        {
            Debug.LogError("Cannot have two instances of GameManager singleton. Self destruction in 3...");
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(this);
        inst = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        mpGameOn = false;
    }

    /// <summary>
    /// inst is cleared first, so the Inst getter would search the scene again if it were used later
    /// during shutdown. Outside "Menu", internet games send peers "GamePaused,&lt;name&gt;", which
    /// UpdateReceivedMessage handles by loading "StoneWall". "GameCompleted" records whether the
    /// game had ended.
    /// </summary>
    void OnApplicationQuit()
    {
        inst = null;
        if (Application.loadedLevelName == "Menu")
        {
            return;
        }
        if (State == GameState.internetTwoPlayer || State == GameState.internetFourPlayer)
        {
            SendCurrentPlayerStateMessages("GamePaused" + "," + LocalPlayerName);
        }
        if (gameOver)
        {
            PlayerPrefs.SetString("GameCompleted", "yes");
            Debug.Log("Game completed - yes OnApplicationQuit()");
        }
        else
        {
            Debug.Log("Game completed - no OnApplicationQuit()");
            PlayerPrefs.SetString("GameCompleted", "no");
        }
    }

    // Use this for initialization
    void Start()
    {
        // Resets the session to a single-player default, with ads started only outside the editor.
        // It reads the saved audio and tip settings. It writes default "PlayerTeam" and "Theme"
        // values only when they are missing, so earlier saved choices survive, while the in-memory
        // colour and level always start as blue and "LivingRoom".
        if (!Application.isEditor)
        {
            AdvertisementHandler.Instantiate(m_publisherId,
                                             m_advSize,
                                             m_orientation,
                                             m_positionOne,
                                             m_positionTwo,
                                             m_isTesting,
                                             m_testDeviceId,
                                             m_animationInType,
                                             m_animationOutType,
                                             m_levelOfDebug);
            AdvertisementHandler.EnableAds();
        }
        isQuitting = false;
        resumedGame = false;
        resumeGame = false;
        panelInShow = string.Empty;
        gameOver = false;
        panelSelected = false;
        state = GameState.single;
        if (err != null)
        {
            err.enabled = false;
            err.material.color = Color.cyan;
        }
        texts = string.Empty;
        inviteeMessage = GameObject.Find("ShowGCInviteeMessage");
        if (inviteeMessage != null)
        {
            inviteeMessage.SetActive(false);
        }
        ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
        inGameMenuTouched = false;
        voiceMute = true;
        GetSettingsFromSystem();
        localPlayerColor = Color.blue;
        if (!PlayerPrefs.HasKey("PlayerTeam"))
        {
            PlayerPrefs.SetString("PlayerTeam", ut.GetColorInString(localPlayerColor));
        }
        levelToPlay = "LivingRoom";
        if (!PlayerPrefs.HasKey("Theme"))
        {
            PlayerPrefs.SetString("Theme", levelToPlay);
        }
        host = false;
    }

    /// <summary>
    /// Shows the text and starts a HideDCLog timer. Each call starts its own 10-second timer, and
    /// the earliest one to finish hides whatever text is then showing. Does nothing when err is
    /// null.
    /// </summary>
    public void ShowDCLog(string txt)
    {
        if (err != null)
        {
            err.enabled = true;
            err.text = txt;
            StartCoroutine(HideDCLog());
        }
    }

    public void PlayButtonSound()
    {
        ut.PlayAudioClip(clickSound, transform.localPosition, 1.0f);
    }

    /// <summary>
    /// Makes the same "GameCompleted" record as OnApplicationQuit, but it is skipped in the editor
    /// as well as in "Menu", and it sends no message to peers.
    /// </summary>
    void OnApplicationPause()
    {
        if (Application.loadedLevelName == "Menu" || Application.isEditor)
        {
            return;
        }
        if (gameOver)
        {
            PlayerPrefs.SetString("GameCompleted", "yes");
            Debug.Log("Game completed - yes OnApplicationPause()");
        }
        else
        {
            Debug.Log("Game completed - no OnApplicationPause()");
            PlayerPrefs.SetString("GameCompleted", "no");
        }
    }

    private void Quit()
    {
        isQuitting = true;
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        // Input.GetKey is true on every frame the key is held, so the save and Quit repeat on each
        // held frame until the application closes. In "Menu" Escape is ignored here.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (Application.loadedLevelName == "Menu")
            {
                return;
            }
            if (gameOver)
            {
                PlayerPrefs.SetString("GameCompleted", "yes");
                Debug.Log("Game completed - yes Update()");
            }
            else
            {
                Debug.Log("Game completed - no Update()");
                PlayerPrefs.SetString("GameCompleted", "no");
            }
            Quit();
        }
        if (isQuitting)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Loads four settings. A missing key gets its default written back: true for music, tips and
    /// sound, and false for naija sound. A present key is true only when it equals bool.TrueString
    /// exactly, so a stored "true" in lower case or "1" reads as false. Values go straight into the
    /// fields, so the MusicOn setter, and with it the music object, is not called here.
    /// </summary>
    private void GetSettingsFromSystem()
    {
        if (!PlayerPrefs.HasKey("musicOn"))
        {
            musicOn = true;
            PlayerPrefs.SetString("musicOn", musicOn.ToString());
        }
        else
        {
            string val = PlayerPrefs.GetString("musicOn");
            if (val == bool.TrueString)
            {
                musicOn = true;
            }
            else
            {
                musicOn = false;
            }
        }

        if (!PlayerPrefs.HasKey("gameTipOn"))
        {
            gameTipOn = true;
            PlayerPrefs.SetString("gameTipOn", gameTipOn.ToString());
        }
        else
        {
            string val = PlayerPrefs.GetString("gameTipOn");
            if (val == bool.TrueString)
            {
                gameTipOn = true;
            }
            else
            {
                gameTipOn = false;
            }
        }

        if (!PlayerPrefs.HasKey("soundOn"))
        {
            soundOn = true;
            PlayerPrefs.SetString("soundOn", soundOn.ToString());
        }
        else
        {
            string val = PlayerPrefs.GetString("soundOn");
            if (val == bool.TrueString)
            {
                soundOn = true;
            }
            else
            {
                soundOn = false;
            }
        }

        if (!PlayerPrefs.HasKey("naijaSoundOn"))
        {
            naijaSoundOn = false;
            PlayerPrefs.SetString("naijaSoundOn", naijaSoundOn.ToString());
        }
        else
        {
            string val = PlayerPrefs.GetString("naijaSoundOn");
            if (val == bool.TrueString)
            {
                naijaSoundOn = true;
            }
            else
            {
                naijaSoundOn = false;
            }
        }
    }

    /// <summary>
    /// Waits 10 seconds, then hides err. It is started only by ShowDCLog, after that method's null
    /// check.
    /// </summary>
    private IEnumerator HideDCLog()
    {
        yield return new WaitForSeconds(10);
        err.enabled = false;
    }

    /// <summary>
    /// Empty names are ignored, and a colour already present keeps its first name: adding "P1" and
    /// then "P2" for blue leaves "P1". Names are not checked for repeats across colours.
    /// </summary>
    public void AddHumanPlayer(string name, Color clr)
    {
        if (name != string.Empty)
        {
            if (!humanPlayers.ContainsKey(clr))
            {
                humanPlayers.Add(clr, name);
            }
        }
    }

    /// <summary>
    /// Only human players are removed. Computer players stay in compPlayers.
    /// </summary>
    public void ClearAllPlayers()
    {
        humanPlayers.Clear();
    }

    public void ActivateLoadingText()
    {
    }

    /// <summary>
    /// Pairs opposite teams, Blue with Green and Red with Yellow, the same pairing
    /// AddOpponentPlayer uses. Matching is exact and case-sensitive, so "blue" or an unknown name
    /// returns an empty string.
    /// </summary>
    public string GetOpponentTeamColor(string clr)
    {
        string result = string.Empty;
        switch (clr)
        {
            case "Blue":
                result = "Green";
                break;
            case "Red":
                result = "Yellow";
                break;
            case "Yellow":
                result = "Red";
                break;
            case "Green":
                result = "Blue";
                break;
            default:
                result = string.Empty;
                break;
        }
        return result;
    }

    /// <summary>
    /// In single mode the opponent takes the opposite colour of clr and a random name followed by
    /// that colour; for example, a blue player meets "Gamma Green" under Color.green. The team is
    /// saved to "SystemTeam" only when the opponent is newly added. In a two-player internet game
    /// the opposite colour goes to SendMessageTo2PInvitee instead.
    /// </summary>
    private void AddOpponentPlayer(Color clr)
    {
        string teamStr = ut.GetColorInString(clr);
        string compName = string.Empty;
        if (state == GameState.single)
        {
            compName = GetCompName();
        }
        switch (teamStr)
        {
            case "Red":
                if (state == GameState.single)
                {
                    compName += " Yellow";
                    if (!compPlayers.ContainsKey(Color.yellow))
                    {
                        compPlayers.Add(Color.yellow, compName);
                        PlayerPrefs.SetString("SystemTeam", "Yellow");
                    }
                }
                else if (state == GameState.internetTwoPlayer)
                {
                    SendMessageTo2PInvitee(Color.yellow);
                }
                break;
            case "Yellow":
                if (state == GameState.single)
                {
                    compName += " Red";
                    if (!compPlayers.ContainsKey(Color.red))
                    {
                        compPlayers.Add(Color.red, compName);
                        PlayerPrefs.SetString("SystemTeam", "Red");
                    }
                }
                else if (state == GameState.internetTwoPlayer)
                {
                    SendMessageTo2PInvitee(Color.red);
                }
                break;
            case "Blue":
                if (state == GameState.single)
                {
                    compName += " Green";
                    if (!compPlayers.ContainsKey(Color.green))
                    {
                        compPlayers.Add(Color.green, compName);
                        PlayerPrefs.SetString("SystemTeam", "Green");
                    }
                }
                else if (state == GameState.internetTwoPlayer)
                {
                    SendMessageTo2PInvitee(Color.green);
                }
                break;
            case "Green":
                if (state == GameState.single)
                {
                    compName += " Blue";
                    if (!compPlayers.ContainsKey(Color.blue))
                    {
                        compPlayers.Add(Color.blue, compName);
                        PlayerPrefs.SetString("SystemTeam", "Blue");
                    }
                }
                else if (state == GameState.internetTwoPlayer)
                {
                    SendMessageTo2PInvitee(Color.blue);
                }
                break;
        }
        // Written in every mode. Outside single mode compName is still empty here.
        PlayerPrefs.SetString("SystemPlayer", compName);
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made by callers alter this manager's
    /// players.
    /// </summary>
    public Dictionary<Color, string> GetHumanPlayers()
    {
        return humanPlayers;
    }

    public Dictionary<Color, string> GetCompPlayers()
    {
        return compPlayers;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so rand is 1 to 4 and each of the
    /// four names is equally likely.
    /// </summary>
    private string GetCompName()
    {
        string name = string.Empty;
        int rand = Random.Range(1, 5);
        if (rand == 1)
        {
            name = "Alpha";
        }
        else if (rand == 2)
        {
            name = "Beta";
        }
        else if (rand == 3)
        {
            name = "Gamma";
        }
        else
        {
            name = "Delta";
        }
        return name;
    }

    /// <summary>
    /// Single and internet modes add the local player first. Single mode then adds a computer
    /// opponent, and an internet host assigns opponent teams. Local two- and four-player modes add
    /// nobody here and load with humanPlayers as it stands. An empty localPlayerName adds no local
    /// player.
    /// </summary>
    public void Play()
    {
        if (state == GameState.single || state == GameState.internetTwoPlayer || state == GameState.internetFourPlayer)
        {
            AddHumanPlayer(localPlayerName, localPlayerColor);
            if (state == GameState.single)
            {
                AddOpponentPlayer(localPlayerColor);
            }
            else if (host)
            {
                AssignTeamToOpponentPlayers();
            }
        }
        resumeGame = false;
        resumedGame = false;
        Application.LoadLevelAsync(levelToPlay); //Level onward is played after current player choice is established
    }

    /// <summary>
    /// Sets both resume flags before any check, so they stay true even when a missing "State" or
    /// "Theme" key ends the method without loading. Single mode rebuilds one human and one computer
    /// from "PlayerName", "PlayerTeam", "SystemPlayer" and "SystemTeam". Local modes read the
    /// numbered player keys. Internet modes rebuild no players and only load the theme.
    /// </summary>
    public void ResumeGame()
    {
        resumeGame = true;
        resumedGame = true;
        int tmpState;
        if (PlayerPrefs.HasKey("State"))
        {
            tmpState = PlayerPrefs.GetInt("State");
        }
        else
        {
            Debug.Log("No state value found to resume game");
            return;
        }
        if (PlayerPrefs.HasKey("Theme"))
        {
            levelToPlay = PlayerPrefs.GetString("Theme");
        }
        else
        {
            Debug.Log("No saved theme found");
            return;
        }
        state = (GameState)tmpState;
        if (state == GameState.single)
        {
            if (PlayerPrefs.HasKey("PlayerName"))
            {
                localPlayerName = PlayerPrefs.GetString("PlayerName");
            }
            else
            {
                Debug.Log("No saved player name found");
            }
            string pTeamStr = string.Empty;
            
            if (PlayerPrefs.HasKey("PlayerTeam"))
            {
                pTeamStr = PlayerPrefs.GetString("PlayerTeam");
            }
            else
            {
                Debug.Log("No saved player team color");
            }
            // A missing team key leaves an empty string, which is passed to GetColorFromString as
            // it is.
            localPlayerColor = ut.GetColorFromString(pTeamStr);
            AddHumanPlayer(localPlayerName, localPlayerColor);

            string compName = string.Empty;
            if (PlayerPrefs.HasKey("SystemPlayer"))
            {
                compName = PlayerPrefs.GetString("SystemPlayer");
            }
            else
            {
                Debug.Log("No saved system player found");
            }
            string sTeamStr = string.Empty;
            if (PlayerPrefs.HasKey("SystemTeam"))
            {
                sTeamStr = PlayerPrefs.GetString("SystemTeam");
            }
            else
            {
                Debug.Log("No saved system team color");
            }
            Color systemPlayerColor = ut.GetColorFromString(sTeamStr);
            if (!compPlayers.ContainsKey(systemPlayerColor))
            {
                compPlayers.Add(systemPlayerColor, compName);
            }
        }
        else if (state == GameState.localTwoPlayer || state == GameState.localFourPlayer)
        {
            string teamStr = string.Empty;
            string pName = string.Empty;
            // pName and teamStr live outside the loop, so a missing key for player i keeps player
            // i-1's value. With "Player2Team" missing, player 2 is offered under player 1's
            // colour, which AddHumanPlayer then drops.
            int i = 0;
            int total = 0;
            // localPlayerName is taken from "Turn" when that key exists; otherwise it keeps its
            // current value.
            if (PlayerPrefs.HasKey("Turn"))
            {
                localPlayerName = PlayerPrefs.GetString("Turn");
            }
            if (state == GameState.localTwoPlayer)
            {
                total = 2;
            }
            else
            {
                total = 4;
            }
            for (int loop = 0; loop < total; loop++)
            {
                i = loop + 1;
                if (PlayerPrefs.HasKey("Player" + i.ToString() + "Name"))
                {
                    pName = PlayerPrefs.GetString("Player" + i.ToString() + "Name");
                }
                else
                {
                    Debug.Log("Player name for Player" + i.ToString() + "Name not found");
                }
                if (PlayerPrefs.HasKey("Player" + i.ToString() + "Team"))
                {
                    teamStr = PlayerPrefs.GetString("Player" + i.ToString() + "Team");
                }
                else
                {
                    Debug.Log("Player team for Player" + i.ToString() + "Team not found");
                }

                if (pName != string.Empty && teamStr != string.Empty)
                {
                    AddHumanPlayer(pName, ut.GetColorFromString(teamStr));
                }
            }
        }
        Application.LoadLevelAsync(levelToPlay);
    }

    /// <summary>
    /// Numbers players from 1 in the dictionary's enumeration order and writes
    /// "Player&lt;n&gt;Name" and "Player&lt;n&gt;Team", the keys ResumeGame reads back. Keys left
    /// from an earlier game with more players are not removed, but ResumeGame reads only as many as
    /// the saved mode needs.
    /// </summary>
    public void SaveInitialLocalMultiPlayerSettings()
    {
        int pCount = 0;
        foreach (KeyValuePair<Color, string> human in humanPlayers)
        {
            pCount ++;
            string nameKey = "Player" + pCount.ToString() + "Name";
            string teamKey = "Player" + pCount.ToString() + "Team";
            PlayerPrefs.SetString(nameKey, human.Value);
            PlayerPrefs.SetString(teamKey, ut.GetColorInString(human.Key));
        }
    }

    /// <summary>
    /// Scores are collected by finding a scene object named after each player that carries a
    /// HumanPlayer or CompPlayer component. Players without one are left out of the result. Names
    /// must differ across both dictionaries, because Dictionary.Add throws on a repeated key.
    /// Internet games also send the winner and scores to peers before the result panel opens.
    /// </summary>
    public void GameOver(string winner)
    {
        gameOver = true;
        PlayerPrefs.SetString("GameCompleted", "yes");
        Dictionary<string, int> playersNScores = new Dictionary<string, int>();
        foreach (string pname in humanPlayers.Values)
        {
            GameObject human = GameObject.Find(pname);
            if (human != null)
            {
                if (human.GetComponent<HumanPlayer>() != null)
                {
                    playersNScores.Add(pname, human.GetComponent<HumanPlayer>().Score);
                }
            }
        }
        foreach (string cname in compPlayers.Values)
        {
            GameObject computer = GameObject.Find(cname);
            if (computer != null)
            {
                if (computer.GetComponent<CompPlayer>() != null)
                {
                    playersNScores.Add(cname, computer.GetComponent<CompPlayer>().Score);
                }
            }
        }
        if (state == GameState.internetTwoPlayer || state == GameState.internetFourPlayer)
        {
            // For winner "P1" with scores of 12 for P1 and 7 for "Gamma Green", the message is
            // "win,P1,P1,12,Gamma Green,7". UpdateReceivedMessage parses it back in pairs from the
            // third field.
            string result = GetInString(playersNScores);
            result = "win" + "," + winner + result;
            SendCurrentPlayerStateMessages(result);
        }
        UIController.UIC.ShowResultPanel(winner, playersNScores);
    }

    /// <summary>
    /// Each pair adds a leading comma, so the result starts with "," and can be appended directly
    /// after the winner. An empty dictionary gives an empty string.
    /// </summary>
    private string GetInString(Dictionary<string, int> ps)
    {
        string result = string.Empty;
        foreach (KeyValuePair<string, int> p in ps)
        {
            result = result + "," + p.Key + "," + p.Value; 
        }
        return result;
    }

    /// <summary>
    /// Steps through the turn cycle Blue, Yellow, Green, Red and back to Blue, so four steps return
    /// the starting colour. Any other colour gives white, which AssignTeamToOpponentPlayers treats
    /// as an error.
    /// </summary>
    public Color GetNextTeamColor(Color aColor)
    {
        Color nextColor = Color.white;      //just for the sake of it not staying empty
        switch (ut.GetColorInString(aColor))
        {
            case "Blue":
                nextColor = Color.yellow;
                break;
            case "Yellow":
                nextColor = Color.green;
                break;
            case "Green":
                nextColor = Color.red;
                break;
            case "Red":
                nextColor = Color.blue;
                break;
        }
        return nextColor;
    }

    /// <summary>
    /// Two-player internet games reuse AddOpponentPlayer, and every other state counts as three
    /// opponents. A local colour outside the cycle stops the method with an error text in texts.
    /// </summary>
    private void AssignTeamToOpponentPlayers()
    {
        // opponents: one in a two-player game, three in a four-player game
        int total = (state == GameState.internetTwoPlayer) ? 1 : 3;
        if (total == 1)
        {
            AddOpponentPlayer(localPlayerColor);
        }
        else if (total == 3)
        {
            string result = string.Empty;
            Color nextColor = GetNextTeamColor(localPlayerColor);
            if (nextColor == Color.white)
            {
                Debug.Log("Error at AssignTeamToOpponentPlayers() - Team color can't be white");
                texts = "\nError at AssignTeamToOpponentPlayers() - Team color can't be white";
                return;
            }
            // Starting from a blue local player, nextColor begins at yellow, and the three steps
            // move it through green and red to blue.
            for (int i = 0; i < total; i ++)
            {
                nextColor = GetNextTeamColor(nextColor);
            }
            if (result != string.Empty)
            {
                result = result + LocalPlayerName + ";" + ut.GetColorInString(localPlayerColor);
                SendMessageTo4PInvitee(result);
            }
        }
        else
        {
            Debug.Log("Error at AssignTeamToOpponentPlayers() - Player count = " + total);
            texts = "\nError at AssignTeamToOpponentPlayers() - Player count = " + total;
            ShowDCLog(texts);
        }
    }

    /// <summary>
    /// Only logs the received text.
    /// </summary>
    public void MessageFromInvitee(string dat)
    {
        Debug.Log("\n" + dat);
    }

    private void SendMessageTo2PInvitee(Color clr)
    {
    }

    /// <summary>
    /// Appends "\nDisconnecting ..." and saves the text under the "stoneWall" PlayerPrefs key. It
    /// then cancels every pending Invoke on this component, waits one second and loads the
    /// "StoneWall" scene. Callers run it with StartCoroutine.
    /// </summary>
    private IEnumerator GoToStoneWall(string msg)
    {
        msg = msg + "\nDisconnecting ...";
        PlayerPrefs.SetString("stoneWall", msg);
        CancelInvoke();
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("StoneWall");
    }

    /// <summary>
    /// Expects three fields: two "name;Colour" entries and the theme.
    /// </summary>
    public static void InviteeLoad2PGame(byte[] playerData)
    {
        InviteeLoadGame(playerData, 2, GameState.internetTwoPlayer);
    }

    /// <summary>
    /// Turns the caption on if it is hidden, sets its text and colours it blue. Does nothing when
    /// the object was not found in Start.
    /// </summary>
    private void ShowInviteeMessage(string message)
    {
        if (inviteeMessage != null)
        {
            if (!inviteeMessage.activeSelf)
            {
                inviteeMessage.SetActive(true);
            }
            inviteeMessage.GetComponent<TextMesh>().text = message;
            inviteeMessage.GetComponent<MeshRenderer>().material.color = Color.blue;
        }
    }

    private void SendMessageTo4PInvitee(string pData)
    {
    }

    /// <summary>
    /// Expects five fields: four "name;Colour" entries and the theme.
    /// </summary>
    public static void InviteeLoad4PGame(byte[] hostData)
    {
        InviteeLoadGame(hostData, 4, GameState.internetFourPlayer);
    }

    /// <summary>
    /// Called on the receiver of host data. A host receiving it means the game has two hosts, so it
    /// reports "Error" and goes to the disconnect scene. Every failure path returns silently when
    /// MPGameOn is false. The payload is UTF-8 text with exactly players + 1 comma-separated fields:
    /// one "name;Colour" entry per player, then the theme. For example, for four players,
    /// "P1;Blue,P2;Yellow,P3;Green,P4;Red,LivingRoom".
    /// </summary>
    private static void InviteeLoadGame(byte[] hostData, int players, GameState gameState)
    {
        // A host that receives host data sends peers "Error,<name>" and leaves for "StoneWall"
        // with twoHost.
        if (Inst.host)
        {
            if (!Inst.MPGameOn)
            {
                return;
            }
            Inst.SendCurrentPlayerStateMessages("Error" + "," + Inst.LocalPlayerName);
            Inst.StartCoroutine(Inst.GoToStoneWall(Inst.twoHost));
        }
        else
        {
            string info = string.Empty;
            if (Inst.err != null)
            {
                Inst.err.text += "\nProcessing data received from host...";
            }
            string pData = System.Text.Encoding.UTF8.GetString(hostData);
            string[] ps = pData.Split(',');
            // Any other field count, such as a three-field two-player payload arriving through
            // InviteeLoad4PGame, sends "Error" and loads "StoneWall" with "Invalid data".
            if (ps.Length == players + 1)              //one entry per player, then the theme
            {
                if (!Inst.ut.IsValidTheme(ps[players]))
                {
                    if (!Inst.MPGameOn)
                    {
                        return;
                    }
                    Inst.SendCurrentPlayerStateMessages("Error" + "," + Inst.LocalPlayerName);
                    info += "\n" + " error in transit: theme";
                    Inst.ShowInviteeMessage(info);
                    Inst.StartCoroutine(Inst.GoToStoneWall("\n" + " error in transit: theme"));
                    return;
                }
                // Set before the players are checked, so a later colour failure still leaves
                // LevelToPlay changed.
                Inst.LevelToPlay = ps[players];
                // Entries are added to humanPlayers as they are read, starting from no players. One
                // entry with a missing or invalid colour aborts the load.
                Inst.ClearAllPlayers();
                for (int i = 0; i < players; i ++)
                {
                    string[] nameAndColor = ps[i].Split(';');
                    // Only the first two ';' parts are used, and any parts after the colour are
                    // ignored.
                    if (nameAndColor.Length > 1 && Inst.ut.IsValidTeamColor(Inst.ut.GetColorFromString(nameAndColor[1])))
                    {
                        // The local player adopts the colour the host assigned to its name.
                        if (nameAndColor[0] == Inst.LocalPlayerName)        //Just to be sure
                        {
                            Inst.LocalPlayerColor = Inst.ut.GetColorFromString(nameAndColor[1]);
                        }
                        Inst.AddHumanPlayer(nameAndColor[0], Inst.ut.GetColorFromString(nameAndColor[1]));
                    }
                    else
                    {
                        if (!Inst.MPGameOn)
                        {
                            return;
                        }
                        Inst.SendCurrentPlayerStateMessages("Error" + "," + Inst.LocalPlayerName);
                        info += "\n" + " error in transit: team color";
                        Inst.ShowInviteeMessage(info);
                        Inst.StartCoroutine(Inst.GoToStoneWall("\n" + " error in transit: team color"));
                        return;
                    }
                }
                // The mode is set only after every entry has passed its check.
                Inst.state = gameState;
                // Change the caption to ... white
                if (Inst.inviteeMessage != null)
                {
                    Inst.inviteeMessage.GetComponent<MeshRenderer>().material.color = Color.white;
                }
                Application.LoadLevelAsync(Inst.LevelToPlay);
            }
            else
            {
                if (!Inst.MPGameOn)
                {
                    return;
                }
                Inst.SendCurrentPlayerStateMessages("Error" + "," + Inst.LocalPlayerName);
                info = "Invalid data";
                Inst.StartCoroutine(Inst.GoToStoneWall("\n" + info));
                return;
            }
            Inst.ShowInviteeMessage(info);
        }
    }

    public string GetOpponentPlayerName(string ID)
    {
        return string.Empty;
    }

    /// <summary>
    /// Sends the name of the current player to peers. The string passed matches the name of the
    /// ReceiveCurrentPlayerMessage handler below.
    /// </summary>
    public void SendCurrentPlayerMessage(string cPlayer)
    {
        MatchService.Send("ReceiveCurrentPlayerMessage", cPlayer);
    }

    /// <summary>
    /// When the named player is the local one, the turn is handed to the local side through
    /// LevelController.LM. Otherwise that player's object is set up as an opponent.
    /// </summary>
    public void ReceiveCurrentPlayerMessage(string cPlayer)
    {
        if (cPlayer == Inst.localPlayerName)
        {
            LevelController.LM.CurrentPlayer = cPlayer;
            LevelController.LM.turnDecided = true;
            LevelController.LM.localPlayerTurn = true;
        }
        else
        {
            Inst.SetOpponentPlayerSettings(cPlayer);
        }
    }

    /// <summary>
    /// Needs a scene object named exactly after the player. A missing object is reported through
    /// ShowDCLog.
    /// </summary>
    public void SetOpponentPlayerSettings(string cPlayer)
    {
        if(GameObject.Find(cPlayer))
        {
            GameObject.Find(cPlayer).GetComponent<HumanPlayer>().SetOpponentPlayerSettings();
        }
        else
        {
            ShowDCLog("\nPlayer " + cPlayer + " not Found");
        }
    }

    /// <summary>
    /// Looks up who holds the colour after the local one in the turn cycle, or returns an empty
    /// string if nobody does. In a two-player game of Blue against Green, the colour after Blue is
    /// Yellow, which has no player, so the result is empty.
    /// </summary>
    public string GetNextPlayerInTurnQue()
    {
        string nextPlayer = string.Empty;
        Color nextColor = GetNextTeamColor(localPlayerColor);
        if (humanPlayers.ContainsKey(nextColor))
        {
            nextPlayer = humanPlayers[nextColor];
        }
        return nextPlayer;
    }

    /// <summary>
    /// Sends a comma-separated state message. Receivers split on every comma, so no field may
    /// contain one.
    /// </summary>
    public void SendCurrentPlayerStateMessages(string message)
    {
        MatchService.Send("ReceiveCurrentPlayerStateMessage", message);
    }

    /// <summary>
    /// Splits on commas and passes the fields to the singleton's UpdateReceivedMessage.
    /// </summary>
    public void ReceiveCurrentPlayerStateMessage(string m)
    {
        string[] msgs = m.Split(',');
        Inst.UpdateReceivedMessage(msgs);
    }

    /// <summary>
    /// Dispatches on the first field, and a message with fewer than two fields is ignored. Player
    /// commands name the target object in their last field: "roll,a,player", "dice,d1,d2,a,player",
    /// "begin,a,player" and "move,a,steps,player". They are dropped when that object is missing or
    /// a number fails to parse. "GamePaused" always leads to "StoneWall", while "LevelIncorrect"
    /// and "Error" do so only when MPGameOn is true.
    /// </summary>
    public void UpdateReceivedMessage(string[] msgs)
    {
        string message = string.Empty;
        if (msgs == null || msgs.Length < 2)
        {
            return;
        }
        if (msgs[0] == "roll")
        {
            if (msgs.Length > 2 && GameObject.Find(msgs[2]))
            {
                GameObject.Find(msgs[2]).GetComponent<HumanPlayer>().Display(msgs[1]);
            }
        }
        else if (msgs[0] == "dice")
        {
            int diceOne;
            int diceTwo;
            if (msgs.Length > 4 && int.TryParse(msgs[1], out diceOne) && int.TryParse(msgs[2], out diceTwo))
            {
                if (GameObject.Find(msgs[4]))
                {
                    GameObject.Find(msgs[4]).GetComponent<HumanPlayer>().SetDiceValues
                        (diceOne, diceTwo, msgs[3]);
                }
            }
        }
        else if (msgs[0] == "begin")
        {
            if (msgs.Length > 2 && GameObject.Find(msgs[2]))
            {
                GameObject.Find(msgs[2]).GetComponent<HumanPlayer>().BeginPawn(msgs[1]);
            }
        }
        else if (msgs[0] == "move")
        {
            int steps;
            if (msgs.Length > 3 && int.TryParse(msgs[2], out steps))
            {
                if (GameObject.Find(msgs[3]))
                {
                    GameObject.Find(msgs[3]).GetComponent<HumanPlayer>().MovePawn(msgs[1], steps);
                }
            }
        }
        else if (msgs[0] == "win")
        {
            string winner = msgs[1];
            Dictionary<string, int> playersNScores = new Dictionary<string, int>();
            // Reads name and score pairs from the third field. A pair with an unparsable score or
            // a repeated name is skipped, and a trailing lone field is ignored. For example,
            // "win,P1,P1,12,P2" gives winner "P1" with scores {P1: 12}.
            for (int v = 2; v + 1 < msgs.Length; v += 2)
            {
                int score;
                if (int.TryParse(msgs[v + 1], out score) && !playersNScores.ContainsKey(msgs[v]))
                {
                    playersNScores.Add(msgs[v], score);
                }
            }
            UIController.UIC.ShowResultPanel(winner, playersNScores);
        }
        else if (msgs[0] == "VCEnabled")
        {
            if (GameObject.Find("VoiceChatMessage"))
            {
                // The text depends on the local VoiceMute, which Start sets to true.
                if (!Inst.VoiceMute)
                {
                    message = msgs[1] + " can chat now";
                }
                else
                {
                    message = msgs[1] + " like to chat!" + "\n" + "tap menu, select VC icon" + "\n" + "to enable voice chat";
                }
                GameObject.Find("VoiceChatMessage").GetComponent<Tips>().ShowTip(message);
            }
        }
        else if (msgs[0] == "VCDissabled")
        {
            if (GameObject.Find("VoiceChatMessage"))
            {
                message = msgs[1] + " muted voice chat";
                GameObject.Find("VoiceChatMessage").GetComponent<Tips>().ShowTip(message);
            }
        }
        else if (msgs[0] == "GamePaused")
        {
            StartCoroutine(GoToStoneWall("\n" + msgs[1] + "player\ngot disconnected"));
        }
        else if (msgs[0] == "LevelIncorrect")
        {
            if (!Inst.MPGameOn)
            {
                return;
            }
            StartCoroutine(GoToStoneWall("\n" + msgs[1] + "player\nhas incorrect Scene\nstart over"));
        }
        else if (msgs[0] == "Error")
        {
            if (!Inst.MPGameOn)
            {
                return;
            }
            StartCoroutine(GoToStoneWall("\n" + msgs[1] + "player\nhas encounter with errors\nstart over"));
        }
    }
}
