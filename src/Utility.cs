using UnityEngine;

/// <summary>
/// Shared helpers: team colours and their names, computer and pawn names, one-shot sounds, the
/// saved game, and the face data of the computer characters. Created with CreateInstance.
/// </summary>
public class Utility : ScriptableObject
{
    private static readonly string[] teams = { "Blue", "Red", "Yellow", "Green" };
    private static readonly string[] characters = { "Alpha", "Beta", "Gamma", "Delta" };

    /// <summary>
    /// "Blue", "Red", "Yellow" or "Green" for a team colour, "White" for white, else empty.
    /// </summary>
    public string GetColorInString(Color clr)
    {
        if (clr == Color.blue)
        {
            return "Blue";
        }
        if (clr == Color.red)
        {
            return "Red";
        }
        if (clr == Color.yellow)
        {
            return "Yellow";
        }
        if (clr == Color.green)
        {
            return "Green";
        }
        if (clr == Color.white)
        {
            return "White";
        }
        return string.Empty;
    }

    /// <summary>
    /// The team colour named, or white for any other text.
    /// </summary>
    public Color GetColorFromString(string clr)
    {
        switch (clr)
        {
            case "Blue":
                return Color.blue;
            case "Red":
                return Color.red;
            case "Yellow":
                return Color.yellow;
            case "Green":
                return Color.green;
            default:
                return Color.white;
        }
    }

    public bool IsValidTeamColor(Color clr)
    {
        return clr == Color.blue || clr == Color.red || clr == Color.yellow || clr == Color.green;
    }

    public bool IsValidTheme(string theme)
    {
        return theme == "LivingRoom" || theme == "CoffeeShop" || theme == "Wilderness";
    }

    /// <summary>
    /// True for a computer's name: Alpha, Beta, Gamma or Delta, a space, a team colour, such as
    /// "Gamma Green".
    /// </summary>
    public bool ValidCompPlayerName(string name)
    {
        string[] parts = name.Split(' ');
        return parts.Length == 2 && System.Array.IndexOf(characters, parts[0]) >= 0
            && IsValidTeamColor(GetColorFromString(parts[1]));
    }

    /// <summary>
    /// Name of pawn i (0 to 3) of a team, such as "BluePawn1".
    /// </summary>
    public string GetPawnName(int i, string clr)
    {
        return clr + "Pawn" + (i + 1);
    }

    public bool ValidPawn(string name)
    {
        foreach (string team in teams)
        {
            for (int i = 0; i < 4; i++)
            {
                if (name == GetPawnName(i, team))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Plays the clip once from a temporary object at position, removed when the clip ends.
    /// </summary>
    public void PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        if (clip == null)
        {
            return;
        }
        GameObject go = new GameObject("OneShotAudio");
        go.transform.position = position;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.Play();
        Destroy(go, clip.length);
    }

    /// <summary>
    /// Deletes the saved game: the turn, the dice, every pawn's place and the score of every saved
    /// player. Settings, names, teams, theme and top score are kept.
    /// </summary>
    public void RetriveAndResetSavedData()
    {
        PlayerPrefs.DeleteKey("Turn");
        PlayerPrefs.DeleteKey("DieValueOne");
        PlayerPrefs.DeleteKey("DieValueTwo");
        foreach (string team in teams)
        {
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.DeleteKey(GetPawnName(i, team));
            }
        }
        string[] nameKeys = { "PlayerName", "SystemPlayer", "Player1Name", "Player2Name", "Player3Name", "Player4Name" };
        foreach (string key in nameKeys)
        {
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(PlayerPrefs.GetString(key) + "Score");
            }
        }
    }

    /// <summary>
    /// Resources path of the owner's face atlas and its data, such as "Faces/Gamma"; empty unless
    /// the owner is a computer.
    /// </summary>
    public string GetAnimationDataFileName(string owner)
    {
        string character = GetCharacter(owner);
        if (character == string.Empty)
        {
            return string.Empty;
        }
        return "Faces/" + character;
    }

    /// <summary>
    /// Frame name of the owner's resting face, such as "GammaNeutral"; empty unless the owner is a
    /// computer.
    /// </summary>
    public string GetDefaultFace(string owner)
    {
        string character = GetCharacter(owner);
        if (character == string.Empty)
        {
            return string.Empty;
        }
        return character + "Neutral";
    }

    /// <summary>
    /// Frame names the animation plays for the owner; none unless the owner is a computer.
    /// </summary>
    public string[] GetAnimationsFor(Animations anim, string owner)
    {
        string character = GetCharacter(owner);
        if (character == string.Empty)
        {
            return new string[0];
        }
        string[] faces;
        switch (anim)
        {
            case Animations.MovingTile:
            case Animations.NewHighScore:
            case Animations.AboutHighScore:
            case Animations.AboutHighScore2:
            case Animations.PlayerWin:
                faces = new string[] { "Talk", "Happy", "Talk", "Happy" };
                break;
            case Animations.CannotMove:
            case Animations.GettingBlocker:
            case Animations.PlayerLost:
            case Animations.GameOver:
                faces = new string[] { "Talk", "Sad", "Talk", "Sad" };
                break;
            default:
                faces = new string[] { "Talk", "Neutral", "Talk", "Neutral" };
                break;
        }
        for (int i = 0; i < faces.Length; i++)
        {
            faces[i] = character + faces[i];
        }
        return faces;
    }

    /// <summary>
    /// The first word of a computer's name picks its character; empty for other names.
    /// </summary>
    private string GetCharacter(string owner)
    {
        if (!ValidCompPlayerName(owner))
        {
            return string.Empty;
        }
        return owner.Split(' ')[0];
    }
}
