// Stands in for Unity's player and the game's scenes: builds the scenes' objects in code and turns typed commands into touches.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's entry points: Start loads the Menu scene, Run carries out one typed command.
/// </summary>
public static class Game
{
    /// <summary>
    /// A fresh world with the seed fixed, every scene registered, and the Menu loaded.
    /// </summary>
    public static void Start(int seed)
    {
        // The world is reset first, then the seed is fixed so that later random draws depend only
        // on it, and the scenes are registered before the Menu is loaded by name.
        Engine.Reset();
        UnityEngine.Random.seed = seed;
        Scenes.Register();
        Engine.LoadScene("Menu");
    }

    /// <summary>
    /// One command line (see the README); problems print an "error:" line and the run goes on.
    /// </summary>
    public static void Run(string commandLine)
    {
        // Only the trailing line break and the leading blanks are cut, so trailing spaces survive
        // into the text; blank lines and lines starting with '#' do nothing.
        string line = commandLine.TrimEnd('\r', '\n').TrimStart();
        if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
        {
            return;
        }
        // A line with no space is all command with an empty rest, so "show" alone lists every
        // active object and "shake" needs no target.
        string command = line.Trim();
        string rest = string.Empty;
        int space = line.IndexOf(' ');
        if (space >= 0)
        {
            command = line.Substring(0, space);
            rest = line.Substring(space + 1);
        }
        // the object is the first word of the rest; what follows it is the text or item
        string target = rest.Trim();
        string text = string.Empty;
        // The split is on the first space only, so "type NameInput Ada Lovelace" gives target
        // "NameInput" and text "Ada Lovelace"; a second space after the command leaves rest
        // starting with a space, which makes the target empty.
        int split = rest.IndexOf(' ');
        if (split >= 0)
        {
            target = rest.Substring(0, split);
            text = rest.Substring(split + 1);
        }

        // Parse failures from key and wait, and exceptions thrown by scripts during a frame, all
        // end up here as one "error:" line, and the next command still runs.
        try
        {
            // These commands hand input or messages to scripts, so the scene's first frame must
            // have run before them; type, select, show and wait work on components directly, and
            // tap runs its own frames.
            if (command == "click" || command == "invite" || command == "turn" || command == "receive" || command == "pause")
            {
                Settle();
            }
            switch (command)
            {
                case "click": Click(target); break;
                case "type": Type(target, text); break;
                case "select": Select(target, text); break;
                case "tap": Tap(target); break;
                case "shake":
                    // The z acceleration drops to -3 for a single frame and then returns to -1, so
                    // scripts that read it see one spike.
                    Engine.SetAcceleration(new Vector3(0f, 0f, -3f));
                    Engine.RunFrame();
                    Engine.SetAcceleration(new Vector3(0f, 0f, -1f));
                    break;
                case "key":
                    // The key name is matched ignoring case, so "key escape" gives KeyCode.Escape;
                    // an unknown name throws and is reported below.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), target, true);
                    Engine.SetKey(key, true);
                    Engine.RunFrame();
                    Engine.SetKey(key, false);
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same on every locale.
                    Engine.Wait(float.Parse(target, CultureInfo.InvariantCulture));
                    break;
                case "show": Show(target); break;
                case "invite": Invite(target, text); break;
                case "turn":
                    // The whole rest is passed without the target split, so a message keeps its
                    // spaces; the frame lets scripts react to it.
                    GameManager.Inst.ReceiveCurrentPlayerMessage(rest);
                    Engine.RunFrame();
                    break;
                case "receive":
                    GameManager.Inst.ReceiveCurrentPlayerStateMessage(rest);
                    Engine.RunFrame();
                    break;
                case "pause": Engine.SendToAll("OnApplicationPause"); break;
                case "quit": Application.Quit(); break;
                default: Engine.Print("error: unknown command " + command); break;
            }
        }
        catch (Exception e)
        {
            Engine.Print("error: " + command + ": " + e.Message);
        }
    }

    // input reaches a scene only once its first frame has started its scripts, as in Unity
    static void Settle()
    {
        // Equality means the clock has not moved since the last scene was built, so no frame has
        // started its scripts yet and one is run now; after that the values differ and nothing is
        // added.
        if (Time.realtimeSinceStartup == Scenes.BuiltAt)
        {
            Engine.RunFrame();
        }
    }

    static GameObject Active(string name)
    {
        // An empty name skips the search, and GameObject.Find sees only active objects; the error
        // is printed here so callers just return on null.
        GameObject go = name.Length > 0 ? GameObject.Find(name) : null;
        if (go == null)
        {
            Engine.Print("error: no active object " + name);
        }
        return go;
    }

    // NGUI sends OnClick to the touched widget's object from within a frame; a widget whose collider is off is not touched
    static void Click(string name)
    {
        GameObject go = Active(name);
        if (go == null)
        {
            return;
        }
        // An object with no collider at all can still be clicked; only a collider that exists and
        // is disabled blocks the touch.
        if (go.collider != null && !go.collider.enabled)
        {
            Engine.Print("error: " + name + " cannot be touched (its collider is off)");
            return;
        }
        // DontRequireReceiver keeps SendMessage quiet when no script on the object handles
        // OnClick.
        Engine.RunFrame(() => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver));
    }

    static void Type(string name, string text)
    {
        GameObject go = Active(name);
        if (go == null)
        {
            return;
        }
        UILabel label = go.GetComponent<UILabel>();
        // A label on the object itself wins; otherwise its child named "Label" is used, which is
        // how the NameInput objects are built.
        Transform child = go.transform.Find("Label");
        if (label == null && child != null)
        {
            label = child.GetComponent<UILabel>();
        }
        if (label == null)
        {
            Engine.Print("error: " + name + " has no label to type into");
            return;
        }
        label.text = text;
    }

    static void Select(string name, string item)
    {
        GameObject go = Active(name);
        // A null list covers both a missing object, already reported by Active, and an object
        // without a popup, so only the second prints here.
        UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
        if (list == null)
        {
            if (go != null)
            {
                Engine.Print("error: " + name + " is not a popup list");
            }
            return;
        }
        // The item must equal an entry exactly, for example "select TeamPopup Player: Red"; the
        // text keeps its inner space because it is everything after the target.
        if (!list.items.Contains(item))
        {
            Engine.Print("error: " + item + " is not in the list of " + name);
            return;
        }
        list.selection = item;
    }

    static void Tap(string name)
    {
        // With no name the tap lands at the screen's centre, for example (512, 384) on a 1024 by
        // 768 screen.
        Vector3 point = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        if (name.Length > 0)
        {
            GameObject go = Active(name);
            if (go == null)
            {
                return;
            }
            if (Camera.main == null)
            {
                Engine.Print("error: no main camera to tap " + name + " through");
                return;
            }
            // The object's world position is projected through the main camera to the screen point
            // that is pressed.
            point = Camera.main.WorldToScreenPoint(go.transform.position);
        }
        // Press and release fall in two separate frames, so scripts see the button go down and
        // then up.
        Engine.SetMouse(point, true);
        Engine.RunFrame();
        Engine.SetMouse(point, false);
        Engine.RunFrame();
    }

    static void Invite(string players, string data)
    {
        GameManager gm = GameManager.Inst;
        gm.MPGameOn = true;
        // the match service knows the local player by the name saved in the menus
        if (gm.LocalPlayerName == string.Empty && PlayerPrefs.HasKey("PlayerName"))
        {
            // A name is filled in only when none is set yet, taken from the "PlayerName" saved by
            // the menus.
            gm.LocalPlayerName = PlayerPrefs.GetString("PlayerName");
        }
        // The data is sent as UTF-8 bytes, so "invite 2 abc" passes the three bytes of "abc" to
        // the two-player loader.
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        if (players == "2")
        {
            GameManager.InviteeLoad2PGame(bytes);
        }
        else if (players == "4")
        {
            GameManager.InviteeLoad4PGame(bytes);
        }
        else
        {
            Engine.Print("error: invite takes 2 or 4 players");
            return;
        }
        Engine.RunFrame();
    }

    // every active object's lines, or one object (active or not) with its children
    static void Show(string name)
    {
        if (name.Length == 0)
        {
            // Each object prints only its own lines here; children are not walked, because every
            // active Transform is visited on its own.
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
            {
                ShowLines(t.gameObject);
            }
            return;
        }
        // Lookup also finds inactive objects that the scenes built, so a hidden panel can still be
        // shown.
        GameObject go = Scenes.Lookup(name);
        if (go == null)
        {
            Engine.Print("error: no object " + name);
            return;
        }
        Vector3 p = go.transform.position;
        // The "0.##" format keeps at most two decimals, so 2.456 prints as 2.46 and 1000 as 1000.
        Engine.Print(string.Format(CultureInfo.InvariantCulture, "object {0}: active {1} at ({2:0.##}, {3:0.##}, {4:0.##})",
            Path(go.transform), go.activeInHierarchy, p.x, p.y, p.z));
        ShowTree(go.transform);
    }

    // the object's own lines, then those of its active children
    static void ShowTree(Transform t)
    {
        ShowLines(t.gameObject);
        foreach (Transform child in t)
        {
            // Inactive children and all of their subtrees are skipped, while the object asked for
            // is printed even when it is inactive.
            if (child.gameObject.activeSelf)
            {
                ShowTree(child);
            }
        }
    }

    static void ShowLines(GameObject go)
    {
        // An object can print several lines, one for each kind of component it has, or none at
        // all; pawn lines use the bare name instead of the path.
        string path = Path(go.transform);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            Engine.Print("label " + path + ": " + OneLine(label.text));
        }
        GUIText guiText = go.GetComponent<GUIText>();
        if (guiText != null)
        {
            Engine.Print("label " + path + ": " + OneLine(guiText.text));
        }
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh != null)
        {
            Engine.Print("label " + path + ": " + OneLine(mesh.text));
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            Engine.Print("sprite " + path + ": " + sprite.spriteName);
        }
        UICheckbox box = go.GetComponent<UICheckbox>();
        if (box != null)
        {
            Engine.Print("checkbox " + path + ": " + box.isChecked);
        }
        UIPopupList list = go.GetComponent<UIPopupList>();
        if (list != null)
        {
            Engine.Print("popup " + path + ": " + list.selection + " of " + string.Join(", ", list.items));
        }
        Pawn pawn = go.GetComponent<Pawn>();
        if (pawn != null)
        {
            Engine.Print("pawn " + go.name + ": " + pawn.MyState + " " + pawn.CurrentBlockIndex);
        }
    }

    static string OneLine(string s)
    {
        // Escaping newlines keeps every label on one output line; a null text prints as empty.
        return s == null ? string.Empty : s.Replace("\n", "\\n");
    }

    static string Path(Transform t)
    {
        // Recursion from the root gives paths such as "UIMenu/MenuPanel/SinglePlayerButton".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
