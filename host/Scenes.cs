// Stands in for Unity's player and the game's scenes: builds the scenes' objects in code and turns typed commands into touches.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes: Menu, the board level under each theme name, and StoneWall. Each builder makes the
/// objects the scripts look up, with their names, hierarchy and inspector links; widgets are added
/// before the scripts that listen to them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every object built through Make is kept here in creation order so that Lookup can reach
    /// inactive ones; prefabs made through Prefab are not added.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// Time.realtimeSinceStartup when the last scene was built: until a frame has run, its scripts
    /// have not started.
    /// </summary>
    public static float BuiltAt = -1f;

    public static void Register()
    {
        // Each theme name loads the same board builder with its own theme, and each closure
        // captures its own copy t.
        Engine.RegisterScene("Menu", () => Built(Menu));
        foreach (string theme in new[] { "LivingRoom", "CoffeeShop", "Wilderness" })
        {
            string t = theme;
            Engine.RegisterScene(t, () => Built(() => Board(t)));
        }
        Engine.RegisterScene("StoneWall", () => Built(StoneWall));
    }

    static void Built(Action build)
    {
        // The timestamp is taken just before the builder runs, so Game.Settle can tell that no
        // frame has run since.
        BuiltAt = Time.realtimeSinceStartup;
        build();
    }

    /// <summary>
    /// An object by name or path "A/B": an active one as GameObject.Find finds it, else one the
    /// scenes built, active or not.
    /// </summary>
    public static GameObject Lookup(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go != null)
        {
            return go;
        }
        // Destroyed objects compare equal to null in Unity and are pruned here, because a scene
        // load can destroy earlier entries.
        made.RemoveAll(m => m == null);
        // Matching runs from the end of the path: the last part must be the object's name and each
        // earlier part must name the next parent up, so "SinglePlayerPanel/NameInput" finds only
        // the NameInput under that panel, and a plain name returns the first one made.
        string[] parts = path.Trim('/').Split('/');
        foreach (GameObject m in made)
        {
            Transform t = m.transform;
            int i = parts.Length - 1;
            while (i >= 0 && t != null && t.name == parts[i])
            {
                t = t.parent;
                i--;
            }
            // A partial path matches any object whose nearest ancestors fit, and the first match
            // in creation order wins.
            if (i < 0)
            {
                return m;
            }
        }
        return null;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // A child starts at its parent's origin, and its components are added in the order
            // they are listed, which is how widgets come before the scripts that listen to them.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
        }
        foreach (Type c in components)
        {
            go.AddComponent(c);
        }
        made.Add(go);
        return go;
    }

    static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
    {
        GameObject go = Make(name, parent, components);
        // The position is set after the components are added; with no parent it is the world
        // position.
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Label(string name, Transform parent, string text)
    {
        GameObject go = Make(name, parent, typeof(UILabel));
        go.GetComponent<UILabel>().text = text;
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 center, Vector3 size)
    {
        GameObject go = Make(name, parent, center, typeof(BoxCollider));
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip(name, 1f);
    }

    static Texture2D Tex(string name)
    {
        return new Texture2D(4, 4) { name = name };
    }

    static Camera MakeCamera(string name, Transform parent, Vector3 position, Vector3 euler, bool main)
    {
        GameObject go = Make(name, parent, typeof(Camera));
        // Position and rotation are set in world space after parenting, and the MainCamera tag is
        // what Camera.main looks for.
        go.transform.position = position;
        go.transform.rotation = Quaternion.Euler(euler);
        if (main)
        {
            go.tag = "MainCamera";
        }
        return go.GetComponent<Camera>();
    }

    static Vector3[] At(params float[] xy)
    {
        // Values are read in x, y pairs with z set to 0, so At(0, 120, 0, 200) gives (0, 120, 0)
        // and (0, 200, 0); an odd last value is dropped by the integer division.
        Vector3[] v = new Vector3[xy.Length / 2];
        for (int i = 0; i < v.Length; i++)
        {
            v[i] = new Vector3(xy[2 * i], xy[2 * i + 1], 0f);
        }
        return v;
    }

    static GameObject Music(string clip)
    {
        GameObject music = Make("BackGroundMusic", null, typeof(AudioSource));
        // The clip is assigned before PlayMusic is added, so the source already holds it when that
        // script arrives.
        music.GetComponent<AudioSource>().clip = Clip(clip);
        music.AddComponent<PlayMusic>();
        return music;
    }

    // ---------------------------------------------------------------- Menu

    static void Menu()
    {
        MakeCamera("MainCamera", null, new Vector3(0f, 2f, -10f), Vector3.zero, true);

        // kept across loads by its own Awake; made again only after ResultPlayAgainButton destroyed it
        if (UnityEngine.Object.FindObjectOfType(typeof(GameManager)) == null)
        {
            GameObject gmObject = Make("GameManager", null);
            // The log's GUIText lives on a child of the manager and is linked as its err field as
            // soon as the manager is added.
            GameObject log = Make("DCLog", gmObject.transform, typeof(GUIText));
            GameManager gm = gmObject.AddComponent<GameManager>();
            gm.err = log.GetComponent<GUIText>();
            gm.clickSound = Clip("click");
        }
        Music("menuMusic");

        // The menu root sits at x 1000, and each panel below starts at its own local position with
        // its movePositions list set right after it is made.
        Transform ui = Make("UIMenu", null, new Vector3(1000f, 0f, 0f), typeof(MenuSystem)).transform;

        GameObject title = Make("TitlePanel", ui, new Vector3(0f, 800f, 0f), typeof(ShowTitle));
        title.GetComponent<ShowTitle>().movePositions = At(0f, 120f, 0f, 200f);
        Label("Title", title.transform, "LUDO");

        GameObject menu = Make("MenuPanel", ui, new Vector3(0f, -800f, 0f), typeof(ShowMenu));
        menu.GetComponent<ShowMenu>().movePositions = At(0f, -800f, 0f, 0f, -1600f, 0f);
        Make("SinglePlayerButton", menu.transform, typeof(SinglePlayerButton));
        Make("MultiPlayerButton", menu.transform, typeof(MultiPlayerButton));
        Make("SettingsButton", menu.transform, typeof(SettingsButton));
        Make("TutorialsButton", menu.transform, typeof(TutorialsButton));
        Make("CreditsButton", menu.transform, typeof(CreditsButton));

        SinglePlayerPanel(ui);
        MultiPlayerPanel(ui);

        Transform settings = Panel<ShowSettings>("SettingsPanel", ui).transform;
        settings.GetComponent<ShowSettings>().movePositions = At(1600f, 0f, 0f, 0f);
        Make("MusicCheckBox", settings, typeof(UICheckbox), typeof(MusicCheckBox));
        Make("SoundsCheckBox", settings, typeof(UICheckbox), typeof(SoundsCheckBox));
        Make("GameTipsCheckBox", settings, typeof(UICheckbox), typeof(GameTipsCheckBox));
        Make("NaijaSoundsCheckBox", settings, typeof(UICheckbox), typeof(NaijaSoundsCheckBox));
        Make("SettingsBack", settings, typeof(SettingsBack));

        GameObject tutorial = Panel<ShowTutorials>("TutorialPanel", ui);
        tutorial.GetComponent<ShowTutorials>().movePositions = At(1600f, 0f, 0f, 0f);
        Label("Label", tutorial.transform, "Roll a six to bring a pawn out; take all four pawns home to win.");
        Make("TutorialsBack", tutorial.transform, typeof(TutorialsBack));

        GameObject credits = Panel<ShowCredits>("CreditPanel", ui);
        credits.GetComponent<ShowCredits>().movePositions = At(1600f, 0f, 0f, 0f);
        Label("Label", credits.transform, "Credits");
        Make("CreditsBack", credits.transform, typeof(CreditsBack));

        GameObject resume = Make("ResumePanel", ui, new Vector3(0f, -800f, 0f), typeof(ShowResume));
        resume.GetComponent<ShowResume>().movePositions = At(0f, -800f, 0f, 0f);
        GameObject resumeLoading = Label("ResumeLoading", resume.transform, string.Empty);
        resumeLoading.SetActive(false);
        // The loading label is inactive, and GameObject.Find cannot see inactive objects, so it is
        // handed to the button as a link.
        Make("ResumeButton", resume.transform, typeof(ResumeButton)).GetComponent<ResumeButton>().loading = resumeLoading.transform;
        Make("StartNewButton", resume.transform, typeof(StartNewButton));

        // intro: the ball drops under the flash; Flash shows the backdrop once the ball has landed
        GameObject backDrop = Make("BackDrop", null, new Vector3(0f, 2f, 5f), typeof(MeshRenderer));
        GameObject flash = Make("Flash", null, new Vector3(0f, 2f, -1f), typeof(MeshRenderer), typeof(Flash));
        flash.GetComponent<Flash>().g = backDrop;
        GameObject ball = Make("BouncingBall", flash.transform, typeof(MeshRenderer), typeof(Rigidbody), typeof(SphereCollider), typeof(BallBounce));
        // A world position set after parenting overrides the zero local position, so the ball
        // starts 4 units up, above the floor box whose top is at y 0.
        ball.transform.position = new Vector3(0f, 4f, 0f);
        ball.GetComponent<BallBounce>().ballBounceClip = Clip("ballBounce");
        Box("Floor", null, new Vector3(0f, -0.5f, 0f), new Vector3(20f, 1f, 20f));

        Make("ShowGCInviteeMessage", null, new Vector3(0f, 3f, 0f), typeof(TextMesh), typeof(MeshRenderer));
    }

    static GameObject Panel<T>(string name, Transform ui) where T : MonoBehaviour
    {
        // Every panel made here starts at local x 1600 under the menu root.
        return Make(name, ui, new Vector3(1600f, 0f, 0f), typeof(T));
    }

    static void SinglePlayerPanel(Transform ui)
    {
        Transform panel = Panel<ShowSinglePlayer>("SinglePlayerPanel", ui).transform;
        panel.GetComponent<ShowSinglePlayer>().movePositions = At(1600f, 0f, 0f, 0f);
        // Both the single-player and the multi-player panel have a NameInput with a Label child; a
        // path such as "SinglePlayerPanel/NameInput" picks one.
        GameObject input = Make("NameInput", panel, typeof(EnterName));
        Label("Label", input.transform, string.Empty);
        GameObject err = Label("SinglePlayerError", panel, string.Empty);
        GameObject loading = Label("SinglePlayerLoading", panel, string.Empty);
        loading.SetActive(false);

        SinglePlayerPlayButton play = Make("SinglePlayerPlayButton", panel, typeof(SinglePlayerPlayButton)).GetComponent<SinglePlayerPlayButton>();
        play.nameInput = input.transform;
        play.err = err.transform;
        play.loading = loading.transform;
        // Seven checkboxes, four colours and three themes, all point their target at the
        // single-player play button.
        foreach (string box in new[] { "Blue", "Red", "Green", "Yellow", "LivingRoom", "CoffeeShop", "Wilderness" })
        {
            Make(box, panel, typeof(UICheckbox), typeof(CheckBoxController)).GetComponent<CheckBoxController>().target = play.transform;
        }
        Make("SinglePlayerBack", panel, typeof(SinglePlayerBack));
    }

    static void MultiPlayerPanel(Transform ui)
    {
        Transform panel = Panel<ShowMultiPlayer>("MultiPlayerPanel", ui).transform;
        panel.GetComponent<ShowMultiPlayer>().movePositions = At(1600f, 0f, 0f, 0f);
        // These two checkboxes carry colliders, so Game.Click refuses them whenever a script turns
        // those colliders off.
        GameObject two = Make("TwoPlayersCheckBox", panel, typeof(UICheckbox), typeof(BoxCollider), typeof(TwoPlayersCheckBox));
        GameObject four = Make("FourPlayersCheckBox", panel, typeof(UICheckbox), typeof(BoxCollider), typeof(FourPlayersCheckBox));
        panel.GetComponent<ShowMultiPlayer>().twoPlayersCheckBox = two;
        GameObject input = Make("NameInput", panel, typeof(EnterName));
        Label("Label", input.transform, string.Empty);
        GameObject err = Label("MultiPlayerError", panel, string.Empty);

        UIPopupList popup = Make("TeamPopup", panel, typeof(UIPopupList)).GetComponent<UIPopupList>();
        popup.items = new List<string> { "Player: Blue", "Player: Red", "Player: Yellow", "Player: Green" };
        // The popup starts on its first entry, "Player: Blue", and tells the add-player button
        // about its changes through eventReceiver.
        popup.selection = popup.items[0];

        AddPlayerButton add = Make("AddPlayerButton", panel, typeof(AddPlayerButton)).GetComponent<AddPlayerButton>();
        popup.eventReceiver = add.gameObject;
        four.GetComponent<FourPlayersCheckBox>().addPlayerButton = add.gameObject;
        add.err = err;
        add.twoPlayerChkBx = two;
        add.fourPlayerChkBx = four;
        add.player1 = Label("Player1Label", panel, string.Empty);
        add.player2 = Label("Player2Label", panel, string.Empty);
        add.player3 = Label("Player3Label", panel, string.Empty);
        add.player4 = Label("Player4Label", panel, string.Empty);
        add.nameInput = input.transform;
        add.teamPopup = popup.transform;

        GameObject loading = Label("MultiPlayerLoading", panel, string.Empty);
        loading.SetActive(false);
        MultiPlayerPlayButton play = Make("MultiPlayerPlayButton", panel, typeof(MultiPlayerPlayButton)).GetComponent<MultiPlayerPlayButton>();
        play.err = err;
        play.loading = loading.transform;
        foreach (string theme in new[] { "LivingRoom", "CoffeeShop", "Wilderness" })
        {
            Make(theme, panel, typeof(UICheckbox), typeof(MultiPlayerCheckBoxController)).GetComponent<MultiPlayerCheckBoxController>().target = play.transform;
        }
        Make("MultiPlayerBack", panel, typeof(MultiPlayerBack)).GetComponent<MultiPlayerBack>().addPlayer = add.gameObject;
    }

    // ---------------------------------------------------------------- board level

    const float Cell = 1.5f;               // BlockSystem's square
    /// <summary>
    /// Half is 11.25, so the board is 22.5 units, fifteen squares, wide.
    /// </summary>
    const float Half = 7.5f * Cell;        // half the board's width

    static void Board(string theme)
    {
        // cameras: the main one high above the board's centre looking straight down (north up)
        GameObject cameras = Make("Cameras", null, typeof(CameraManager));
        Camera main = MakeCamera("MainCamera", cameras.transform, new Vector3(0f, 30f, 0f), new Vector3(90f, 0f, 0f), true);
        // The dice camera starts inactive and follows DiceTarget, one unit above the board's
        // centre.
        Camera dice = MakeCamera("DiceCamera", cameras.transform, new Vector3(0f, 15f, -17f), new Vector3(40f, 0f, 0f), false);
        GameObject diceTarget = Make("DiceTarget", null, new Vector3(0f, 1f, 0f));
        dice.gameObject.AddComponent<DiceCamSmoothFollow>().target = diceTarget.transform;
        dice.gameObject.SetActive(false);
        cameras.GetComponent<CameraManager>().mainCamera = main;
        cameras.GetComponent<CameraManager>().diceCamera = dice;

        // the board's surface (top at y = 1), the yards' platforms, walls that push the dice back
        Box("BoardCollider", null, new Vector3(0f, 0.5f, 0f), new Vector3(2 * Half, 1f, 2 * Half));
        string[] colours = { "Blue", "Yellow", "Green", "Red" };
        float[,] yard = { { -1f, 1f }, { 1f, 1f }, { 1f, -1f }, { -1f, -1f } };   // NW, NE, SE, SW
        for (int k = 0; k < 4; k++)
        {
            // Yard centres sit 4.5 squares (6.75) from the middle; Blue (k = 0) is at (-6.75, 0,
            // 6.75).
            Vector3 centre = new Vector3(yard[k, 0] * 4.5f * Cell, 0f, yard[k, 1] * 4.5f * Cell);
            // Blue's platform is built as "BluePlatfrom", while the other three are named colour
            // plus "Platform".
            string platform = colours[k] == "Blue" ? "BluePlatfrom" : colours[k] + "Platform";
            // The platform box spans y 1.0 to 1.1, just on top of the board, and is six squares (9
            // units) wide.
            Box(platform, null, centre + new Vector3(0f, 1.05f, 0f), new Vector3(6 * Cell, 0.1f, 6 * Cell));
            Box("PlatformCollider" + colours[k], null, centre + new Vector3(0f, 0.5f, 0f), new Vector3(6 * Cell, 0.2f, 6 * Cell));
        }
        // Walls stand 13.25 from the centre, two units beyond the board's edge; each is 6 high,
        // from y 0 to 6, and 26.5 long.
        float wall = Half + 2f;
        Box("WallNorth", null, new Vector3(0f, 3f, wall), new Vector3(2 * wall, 6f, 1f)).AddComponent<Reflect>();
        Box("WallSouth", null, new Vector3(0f, 3f, -wall), new Vector3(2 * wall, 6f, 1f)).AddComponent<Reflect>();
        Box("WallEast", null, new Vector3(wall, 3f, 0f), new Vector3(1f, 6f, 2 * wall)).AddComponent<Reflect>();
        Box("WallWest", null, new Vector3(-wall, 3f, 0f), new Vector3(1f, 6f, 2 * wall)).AddComponent<Reflect>();
        // The four compass markers lie 1000 units out at y 1.25.
        Make("North", null, new Vector3(0f, 1.25f, 1000f));
        Make("South", null, new Vector3(0f, 1.25f, -1000f));
        Make("East", null, new Vector3(1000f, 1.25f, 0f));
        Make("West", null, new Vector3(-1000f, 1.25f, 0f));
        // The dice spawn point is 3 units above the board's top.
        Make("DiceSpawnPoint", null, new Vector3(0f, 4f, 0f));
        Make("BlockSystem", null, typeof(BlockSystem));

        GameObject room = Make("Room", null, new Vector3(0f, -1f, 0f), typeof(MeshRenderer), typeof(Room));
        room.GetComponent<Room>().tex = Tex(theme);
        GameObject sky = Make("Sky", null, new Vector3(0f, 60f, 0f), typeof(MeshRenderer), typeof(AnimateSky));
        sky.GetComponent<AnimateSky>().skys = new[] { Tex("Sky1"), Tex("Sky2"), Tex("Sky3"), Tex("Sky4") };
        Make("Display", null, typeof(TextMesh), typeof(MeshRenderer), typeof(Display));
        Music(theme + "Music");

        BoardUI();

        GameObject viewport = Make("ViewportCamera", null, typeof(Camera), typeof(UIViewport));
        UIViewport uiViewport = viewport.GetComponent<UIViewport>();
        uiViewport.sourceCamera = main;
        // The viewport corners are the board's north-west and south-east corners at the height of
        // its top.
        uiViewport.topLeft = Make("ViewportTopLeft", null, new Vector3(-Half, 1f, Half)).transform;
        uiViewport.bottomRight = Make("ViewportBottomRight", null, new Vector3(Half, 1f, -Half)).transform;

        // The die and player prefabs are built only on the first board load and reused after that.
        Make("DiceRoll", null, typeof(DiceRoll)).GetComponent<DiceRoll>().die = DiePrefab();
        Make("UIController", null, typeof(UIController), typeof(GUIManager));
        Make("LevelController", null, typeof(LevelController)).GetComponent<LevelController>().playerPF = PlayerPrefab().transform;
    }

    // the NGUI widgets of the level, under a root far to the side of the board
    static void BoardUI()
    {
        Transform ui = Make("UIRoot", null, new Vector3(1000f, 0f, 0f)).transform;
        Make("FPSCounter", ui, new Vector3(450f, 350f, 0f), typeof(GUIText), typeof(FPSCounter));

        // the scoreboard: hidden at game over
        Transform score = Make("Score", ui).transform;
        string[] colours = { "Blue", "Red", "Yellow", "Green" };
        // This colour order differs from the board's: Blue is at the top left (-420, 300), Red at
        // the bottom left, Yellow at the top right and Green at the bottom right.
        float[,] corner = { { -1f, 1f }, { -1f, -1f }, { 1f, 1f }, { 1f, -1f } };
        for (int k = 0; k < 4; k++)
        {
            string c = colours[k];
            // Blue's labels use "Blu", giving LblBluPlayerTurn and LblBluPlayerScore; each score
            // label sits 30 below its turn label.
            string lbl = c == "Blue" ? "Blu" : c;
            Vector3 at = new Vector3(corner[k, 0] * 420f, corner[k, 1] * 300f, 0f);
            Label("Lbl" + lbl + "PlayerTurn", score, string.Empty).transform.localPosition = at;
            Label("Lbl" + lbl + "PlayerScore", score, string.Empty).transform.localPosition = at + new Vector3(0f, -30f, 0f);

            // The die panel starts 150 further out and 80 down, and showPosition is 80 straight
            // down, so Blue's panel starts at (-570, 220) and shows at (-420, 220).
            GameObject offset = Make(c + "Offset", score, at + new Vector3(corner[k, 0] * 150f, -80f, 0f), typeof(ShowScoreDiePanel));
            offset.GetComponent<ShowScoreDiePanel>().showPosition = at + new Vector3(0f, -80f, 0f);
            Make("TapHand", offset.transform, typeof(UISprite)).GetComponent<UISprite>().spriteName = "Hand";
            string[] which = { "One", "Two" };
            for (int d = 0; d < 2; d++)
            {
                // The two die buttons sit 60 apart and carry colliders so they can be clicked;
                // each holds a DieValue sprite that starts as "Zero", such as BlueDieValueOne.
                GameObject button = Make(c + "Dice" + which[d] + "Button", offset.transform, new Vector3(d * 60f, 0f, 0f), typeof(BoxCollider), typeof(DiceSelected));
                Make(c + "DieValue" + which[d], button.transform, typeof(UISprite), typeof(DieValue)).GetComponent<UISprite>().spriteName = "Zero";
            }
        }

        GameObject tapPawn = Make("TapPawn", ui, typeof(TapPawn));
        Make("Hand", tapPawn.transform, typeof(UISprite)).GetComponent<UISprite>().spriteName = "Hand";
        Label("Label", tapPawn.transform, "Tap your pawn");
        Make("BackGround", tapPawn.transform, typeof(UISprite)).GetComponent<UISprite>().spriteName = "TipBackground";

        GameObject tips = Make("Tips", ui, new Vector3(0f, -330f, 0f), typeof(ShowTips));
        Label("Label", tips.transform, string.Empty);
        Label("VoiceChatMessage", ui, string.Empty).AddComponent<Tips>();
        // The roll hint starts at y -1000 under the root, and the result panel at y 1000.
        Label("TapRoll", ui, "Tap the board or shake to roll the dice").transform.localPosition = new Vector3(0f, -1000f, 0f);

        GameObject result = Make("ResultPanel", ui, new Vector3(0f, 1000f, 0f), typeof(GameOver), typeof(Result));
        Label("WinnerName", result.transform, string.Empty);
        Label("WinnerScore", result.transform, string.Empty);
        Label("TopScorerName", result.transform, string.Empty);
        Label("TopScore", result.transform, string.Empty);
        Make("ResultPlayAgainButton", result.transform, typeof(ResultPlayAgainButton));

        // the in-game menu slides in from the right edge by 100 per button
        GameObject menu = Make("InGameMenu", ui, new Vector3(560f, 0f, 0f), typeof(ShowInGameMenu));
        menu.GetComponent<ShowInGameMenu>().swipe = Clip("swipe");
        Type[] buttons = { typeof(InGameTapButton), typeof(InGameVolumeButton), typeof(InGameMusicButton),
            typeof(InGameMenuTip), typeof(InGamePausAndPlayButton), typeof(InGameTutorialButton) };
        string[] icons = { "Menu", "Volume", "Music", "Tips", "Pause", "Learn" };
        // Each button is named after its script type, for example InGameTapButton, and takes the
        // icon at the same index, so the two arrays must stay the same length and order.
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject b = Make(buttons[i].Name, menu.transform, buttons[i]);
            Make("Background", b.transform, typeof(UISprite)).GetComponent<UISprite>().spriteName = icons[i];
        }
        GameObject learn = Make("Learn", ui);
        Label("Label", learn.transform, "Tap the board to roll, tap a die value, then tap a pawn to move it.");
        Make("LearnCloseButton", learn.transform, typeof(LearnCloseButton));
    }

    // prefabs: made once and kept (an Engine.Reset destroys them, and they are made again)
    static GameObject playerPrefab;
    /// <summary>
    /// Both prefabs are marked through Prefab and are never put in the made list, so Lookup never
    /// returns them.
    /// </summary>
    static GameObject diePrefab;

    static GameObject PlayerPrefab()
    {
        if (playerPrefab != null)
        {
            return playerPrefab;
        }
        // The pawn prefab is built only here, when the player prefab is missing, and is shared by
        // both player scripts as aPawnObject.
        GameObject pawn = Prefab("Pawn", typeof(BoxCollider), typeof(MeshRenderer), typeof(Pawn), typeof(IgnoreCollision));
        pawn.GetComponent<BoxCollider>().size = new Vector3(1f, 1.5f, 1f);
        pawn.tag = "Pawn";

        playerPrefab = Prefab("Player");
        // The one player prefab carries both HumanPlayer and CompPlayer, and each gets its own
        // clips with the same names.
        foreach (Player p in new Player[] { playerPrefab.AddComponent<HumanPlayer>(), playerPrefab.AddComponent<CompPlayer>() })
        {
            p.aPawnObject = pawn;
            p.giveUpTurn = Clip("giveUpTurn");
            p.won = Clip("won");
            p.hasRolledDice = Clip("hasRolledDice");
            p.rolledDoubleSix = Clip("rolledDoubleSix");
            p.wrongMove = Clip("wrongMove");
            p.naijaWon = Clip("naijaWon");
            p.naijaHasRolledDice = Clip("naijaHasRolledDice");
            p.naijaRolledDouleSix = Clip("naijaRolledDoubleSix");
            p.naijaWrongMove = Clip("naijaWrongMove");
        }
        return playerPrefab;
    }

    // marked before its components are added, so none of them wakes
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        Engine.MarkPrefab(go);
        foreach (Type c in components)
        {
            go.AddComponent(c);
        }
        return go;
    }

    static GameObject DiePrefab()
    {
        if (diePrefab != null)
        {
            return diePrefab;
        }
        diePrefab = Prefab("d6", typeof(Rigidbody), typeof(BoxCollider), typeof(Die_d6), typeof(DieForceDown));
        // The die is scaled to half size and tagged "Die"; its two touch clips are set directly on
        // the prefab.
        diePrefab.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        diePrefab.tag = "Die";
        diePrefab.GetComponent<Die_d6>().dieTouchDie = Clip("dieTouchDie");
        diePrefab.GetComponent<Die_d6>().dieTouchBoard = Clip("dieTouchBoard");
        return diePrefab;
    }

    // ---------------------------------------------------------------- StoneWall

    static void StoneWall()
    {
        MakeCamera("MainCamera", null, new Vector3(0f, 1f, -10f), Vector3.zero, true);
        // The message comes from the "stoneWall" preference when it exists and is empty otherwise.
        string message = PlayerPrefs.HasKey("stoneWall") ? PlayerPrefs.GetString("stoneWall") : string.Empty;
        Label("StoneWallMessage", null, message).AddComponent<Disconnected>();
    }
}
