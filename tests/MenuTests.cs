/*
 * Menu tests start at the Menu scene and wait out the intro, then click buttons, type names and
 * pick popup entries. They check panel positions, error labels, checkbox states and the values
 * saved to PlayerPrefs. An open panel sits at local x 0 while MenuPanel moves to -1600. Going back
 * puts the panel at +1600 and MenuPanel at 0 again. The settings test quits and starts again
 * within one test, keeping the same prefs file, to show that saved settings persist and take
 * effect. The set-up tests check name rules, the shrinking team list and what each play button
 * saves before its level loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    const string SingleError = "SinglePlayerPanel/SinglePlayerError";
    const string MultiError = "MultiPlayerPanel/MultiPlayerError";

    /// <summary>
    /// A local position is relative to the parent, so the panel offsets of 0 and ±1600 can be
    /// compared directly.
    /// </summary>
    static Vector3 At(string path)
    {
        return Find(path).transform.localPosition;
    }

    /// <summary>
    /// These are the teams still offered; each added player's team is removed from the list.
    /// </summary>
    static List<string> Teams()
    {
        return Find("TeamPopup").GetComponent<UIPopupList>().items;
    }

    [Fact]
    public void EachPanelSlidesInAndOutWhileTheMenuSlidesAwayAndBack()
    {
        Start();
        // Ten seconds lets the intro finish, so the menu is in place and clickable.
        Run("wait 10");
        string[,] panels =
        {
            { "MultiPlayerButton", "MultiPlayerPanel", "MultiPlayerBack" },
            { "SinglePlayerButton", "SinglePlayerPanel", "SinglePlayerBack" },
            { "SettingsButton", "SettingsPanel", "SettingsBack" },
            { "TutorialsButton", "TutorialPanel", "TutorialsBack" },
            { "CreditsButton", "CreditPanel", "CreditsBack" },
        };
        // Each row names an open button, its panel and its back button.
        for (int i = 0; i < panels.GetLength(0); i++)
        {
            Run("click " + panels[i, 0], "wait 3");
            Assert.Equal(Vector3.zero, At(panels[i, 1]));
            Assert.Equal(new Vector3(-1600f, 0f, 0f), At("MenuPanel"));
            if (i == 0)
            {
                // leaves the state at localTwoPlayer for SinglePlayerButton to set back
                Run("click TwoPlayersCheckBox");
            }
            Run("click " + panels[i, 2], "wait 3");
            Assert.Equal(new Vector3(1600f, 0f, 0f), At(panels[i, 1]));
            Assert.Equal(Vector3.zero, At("MenuPanel"));
        }
        // Single is the expected final state, because SinglePlayerButton in the second row resets
        // what TwoPlayersCheckBox set, and the later rows leave it alone.
        Assert.Equal(GameState.single, GameManager.Inst.State);
    }

    [Fact]
    public void SettingsAreSavedRestoredOnRestartAndTakeEffect()
    {
        Start();
        // Each click flips a default: music, sounds and tips go from on to off, and Naija sounds
        // from off to on, as read back from saved below.
        Run("wait 10", "click SettingsButton", "wait 3", "click MusicCheckBox", "click SoundsCheckBox",
            "click GameTipsCheckBox", "click NaijaSoundsCheckBox");
        Assert.Contains("sound stopped: menuMusic", Lines);
        // The next Start reuses PrefsFile, because the constructor set it once for this test, so
        // the settings survive the restart.
        Run("quit");

        Lines.Clear();
        Start();
        Run("wait 10", "click SettingsButton", "wait 3");
        // With music and sounds off, neither the menu music nor the intro's bounce sound plays.
        Assert.DoesNotContain("sound: menuMusic", Lines);
        Assert.DoesNotContain("sound: ballBounce", Lines);
        bool[] saved = { false, false, false, true };
        string[] boxes = { "MusicCheckBox", "SoundsCheckBox", "GameTipsCheckBox", "NaijaSoundsCheckBox" };
        for (int i = 0; i < boxes.Length; i++)
        {
            Assert.Equal(saved[i], Find(boxes[i]).GetComponent<UICheckbox>().isChecked);
        }
        // Turning both back on starts the menu music at once and stores soundOn as the string
        // "True".
        Run("click MusicCheckBox", "click SoundsCheckBox");
        Assert.Contains("sound: menuMusic", Lines);
        Assert.Equal("True", PlayerPrefs.GetString("soundOn"));

        // seed 1: Ada's first roll leaves her turn open, so a tap on the computer's pawn is a wrong move
        Run("click SettingsBack", "wait 3", "click SinglePlayerButton", "wait 3", "type SinglePlayerPanel/NameInput Ada",
            "click SinglePlayerPanel/Red", "click SinglePlayerPlayButton", "wait 5", "tap", "wait 5", "tap YellowPawn1");
        // Naija sounds replace the plain dice and wrong-move sounds. Tips are off, so the wrong
        // move leaves the tip label empty.
        Assert.Contains("sound: naijaHasRolledDice", Lines);
        Assert.Contains("sound: naijaWrongMove", Lines);
        Assert.DoesNotContain("sound: hasRolledDice", Lines);
        Assert.Equal(string.Empty, Label("Tips/Label"));
    }

    [Fact]
    public void SinglePlayerChecksTheNameThenStartsTheChosenLevelAgainstTheComputer()
    {
        Start();
        Run("wait 10", "click SinglePlayerButton", "wait 3", "click SinglePlayerPlayButton");
        Assert.Equal("Type a name", Label(SingleError));
        Run("wait 3");
        Assert.Equal(string.Empty, Label(SingleError));
        // A name of only spaces and a tab counts as no name.
        Run("type SinglePlayerPanel/NameInput  \t ", "click SinglePlayerPlayButton");
        Assert.Equal("Type a name", Label(SingleError));
        // A name shaped like the computer players' names is refused as taken, and the input is
        // cleared.
        Run("wait 3", "type SinglePlayerPanel/NameInput Gamma Green", "click SinglePlayerPlayButton");
        Assert.Equal("Name taken, type another", Label(SingleError));
        Assert.Equal(string.Empty, Label("SinglePlayerPanel/NameInput/Label"));
        Run("wait 3");
        Assert.Equal(string.Empty, Label(SingleError));

        Run("type SinglePlayerPanel/NameInput Ada", "click SinglePlayerPanel/Red", "click SinglePlayerPanel/CoffeeShop",
            "click SinglePlayerPlayButton", "wait 1");
        Assert.Equal("CoffeeShop", Application.loadedLevelName);
        // The computer's name is saved under SystemPlayer. Because the human took Red, the
        // computer plays Yellow with one of four given first names.
        string computer = PlayerPrefs.GetString("SystemPlayer");
        Assert.Matches("^(Alpha|Beta|Gamma|Delta) Yellow$", computer);
        Assert.Equal("Ada", PawnOf("RedPawn1").MyOwner);
        Assert.Equal(computer, PawnOf("YellowPawn4").MyOwner);
        // Each player object carries only its own kind of controller. Blue pawns are absent
        // because a single-player game has just two teams.
        Assert.True(Find("Ada").GetComponent<CompPlayer>() == null);
        Assert.True(Find(computer).GetComponent<HumanPlayer>() == null);
        Assert.Null(GameObject.Find("BluePawn1"));
        Assert.Equal("Ada", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("Red", PlayerPrefs.GetString("PlayerTeam"));
        Assert.Equal("CoffeeShop", PlayerPrefs.GetString("Theme"));
    }

    [Fact]
    public void TwoPlayerSetUpChecksEachAddThenSavesThePlayersAndLoadsTheLevel()
    {
        Start();
        // The checks run in order: no players added, no player count chosen, then no name typed.
        Run("wait 10", "click MultiPlayerButton", "wait 3", "click MultiPlayerPlayButton");
        Assert.Equal("Add player(s) to play", Label(MultiError));
        Run("click AddPlayerButton");
        Assert.Equal("Select number of players", Label(MultiError));
        Run("click TwoPlayersCheckBox", "click AddPlayerButton");
        Assert.Equal("Type a name", Label(MultiError));

        // Once Ada takes Red, only Yellow is left to choose.
        Run("type MultiPlayerPanel/NameInput Ada", "select TeamPopup Player: Red", "click AddPlayerButton");
        Assert.Equal("Ada - Player: Red", Label("Player1Label"));
        Assert.Equal(new List<string> { "Player: Yellow" }, Teams());
        Run("type MultiPlayerPanel/NameInput Ada", "click AddPlayerButton");
        Assert.Equal("Name taken, type another", Label(MultiError));
        // Bo gets the remaining Yellow without a selection. Cy is refused as a third player.
        Run("type MultiPlayerPanel/NameInput Bo", "click AddPlayerButton", "type MultiPlayerPanel/NameInput Cy", "click AddPlayerButton");
        Assert.Equal("Bo - Player: Yellow", Label("Player2Label"));
        Assert.Equal("You cannot add more than two players in a two player game", Label(MultiError));

        Run("click MultiPlayerPanel/Wilderness", "click MultiPlayerPlayButton", "wait 1");
        Assert.Equal("Wilderness", Application.loadedLevelName);
        Assert.Equal("Bo", PawnOf("YellowPawn1").MyOwner);
        // The array holds key and value pairs, so the loop steps by two.
        string[] saved = { "Player1Name", "Ada", "Player1Team", "Red", "Player2Name", "Bo", "Player2Team", "Yellow", "Theme", "Wilderness" };
        for (int i = 0; i < saved.Length; i += 2)
        {
            Assert.Equal(saved[i + 1], PlayerPrefs.GetString(saved[i]));
        }
    }

    [Fact]
    public void FourPlayerSetUpDropsTakenTeamsAndBackClearsAll()
    {
        Start();
        // A is added with the default first team, Blue, and B picks Green, leaving Red and Yellow.
        // After four players are chosen, the two-player box can no longer be clicked.
        Run("wait 10", "click MultiPlayerButton", "wait 3", "click FourPlayersCheckBox",
            "type MultiPlayerPanel/NameInput A", "click AddPlayerButton",
            "type MultiPlayerPanel/NameInput B", "select TeamPopup Player: Green", "click AddPlayerButton");
        Assert.Equal(new List<string> { "Player: Red", "Player: Yellow" }, Teams());
        Assert.False(Find("TwoPlayersCheckBox").collider.enabled);
        // C and D take the first remaining teams in turn, Red and then Yellow. E is refused as a
        // fifth player.
        Run("type MultiPlayerPanel/NameInput C", "click AddPlayerButton", "type MultiPlayerPanel/NameInput D", "click AddPlayerButton",
            "type MultiPlayerPanel/NameInput E", "click AddPlayerButton");
        Assert.Equal("D - Player: Yellow", Label("Player4Label"));
        Assert.Equal("You cannot add more than four players in a four player game", Label(MultiError));

        // Going back and opening the panel again must reset everything: no players, empty labels,
        // the full team list with Blue selected, and both count boxes enabled and unchecked.
        Run("click MultiPlayerBack", "wait 3", "click MultiPlayerButton", "wait 3", "click MultiPlayerPlayButton");
        Assert.Equal("Add player(s) to play", Label(MultiError));
        Assert.Empty(GameManager.Inst.GetHumanPlayers());
        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(string.Empty, Label("Player" + i + "Label"));
        }
        Assert.Equal(new List<string> { "Player: Blue", "Player: Red", "Player: Yellow", "Player: Green" }, Teams());
        Assert.Equal("Player: Blue", Find("TeamPopup").GetComponent<UIPopupList>().selection);
        foreach (string box in new[] { "TwoPlayersCheckBox", "FourPlayersCheckBox" })
        {
            Assert.True(Find(box).collider.enabled);
            Assert.False(Find(box).GetComponent<UICheckbox>().isChecked);
        }
    }
}
