/*
 * Drives a single-player game through scripted input commands and then checks scene objects, saved
 * PlayerPrefs, the logged Lines, and the time and audio globals. One test covers the in-game menu:
 * it slides, it holds the board while the tutorial is open, and it has sound, music, tip and pause
 * toggles. One saves a game part-way through a turn and resumes it in a new session. The last
 * checks which actions set the GameCompleted flag to "no" and which set it to "yes".
 */
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
    /// <summary>
    /// Reads localPosition, so the checks compare the menu's slide offset within its parent and not
    /// its world placement.
    /// </summary>
    static Vector3 MenuAt()
    {
        return Find("InGameMenu").transform.localPosition;
    }

    [Fact]
    public void InGameMenuSlidesTogglesSettingsPausesAndHoldsTheBoardWhileLearning()
    {
        StartSinglePlayer("Ada", "Blue");
        Run("wait 4", "click InGameTapButton", "wait 1");
        Assert.Equal(new Vector3(-40f, 0f, 0f), MenuAt());

        // While Learn is open, the menu moves to x 560 and the tap is held back. No hasRolledDice
        // sound is logged until Learn closes, and the later tap then rolls.
        Run("click InGameTutorialButton", "wait 1", "tap");
        Assert.True(Find("Learn").activeSelf);
        Assert.Equal(new Vector3(560f, 0f, 0f), MenuAt());
        Assert.True(GameManager.Inst.InGameMenuTouched);
        Assert.DoesNotContain("sound: hasRolledDice", Lines);

        Run("click LearnCloseButton", "tap");
        // GameObject.Find returns only active objects, so null here means the tutorial is gone or
        // hidden.
        Assert.Null(GameObject.Find("Learn"));
        Assert.Contains("sound: hasRolledDice", Lines);

        Run("click InGameVolumeButton", "click InGameMusicButton", "click InGameMenuTip");
        Assert.Equal("volumeOff", Sprite("InGameVolumeButton/Background"));
        Assert.Equal("MusicOff", Sprite("InGameMusicButton/Background"));
        Assert.Equal("TipsOff", Sprite("InGameMenuTip/Background"));
        // The toggles store their state as the strings "True" and "False", not as PlayerPrefs
        // ints.
        Assert.Equal("False", PlayerPrefs.GetString("soundOn"));
        Assert.Equal("False", PlayerPrefs.GetString("musicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("gameTipOn"));
        Assert.Contains("sound stopped: LivingRoomMusic", Lines);

        Run("click InGamePausAndPlayButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal("Play", Sprite("InGamePausAndPlayButton/Background"));
        Run("click InGamePausAndPlayButton");
        // Resuming restores a time scale of 2, not 1, so the game normally runs at double speed.
        Assert.Equal(2f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal("Pause", Sprite("InGamePausAndPlayButton/Background"));
    }

    // seed 1: Ada (Blue) plays Alpha Green; she rolls 6 and 5, enters BluePawn1 with the six (score 20), then quits
    [Fact]
    public void ResumeRestoresPlayersTurnDiceScoresAndPawns()
    {
        StartSinglePlayer("Ada", "Blue");
        Run("wait 5", "tap", "wait 5", "tap BluePawn1", "wait 2", "quit");

        Start(5);
        Run("wait 3");
        // The save is unfinished, so the resume panel sits where the menu would otherwise be.
        Assert.Equal(Find("UIMenu").transform.position, Find("ResumePanel").transform.position);
        Assert.Equal(4f, Find("BouncingBall").transform.position.y);

        Run("click ResumeButton", "wait 4");
        Assert.Equal("LivingRoom", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Alpha Green"));
        Assert.Equal("Ada turn", Label("LblBluPlayerTurn"));
        Assert.Equal("Score: 20", Label("LblBluPlayerScore"));
        // The six was spent entering BluePawn1, so die one shows Zero and only the five is still
        // playable.
        Assert.Equal("Zero", Sprite("BlueDieValueOne"));
        Assert.Equal("Five", Sprite("BlueDieValueTwo"));
        Assert.Equal(0, PawnOf("BluePawn1").CurrentBlockIndex);
        Assert.Equal(Pawn.pawnState.alive, PawnOf("BluePawn1").MyState);
        // A block index of -1 means the pawn has not entered the board.
        Assert.Equal(-1, PawnOf("BluePawn2").CurrentBlockIndex);

        // resumed with seed 5: Ada spends the five, and after Alpha Green's turn rolls a double six, worth 50 once
        Run("click BlueDiceTwoButton", "tap BluePawn1", "wait 12", "tap", "wait 5");
        // The score goes on from the restored 20 rather than from 0, which shows the saved score
        // was loaded.
        Assert.Equal("Score: 80", Label("LblBluPlayerScore"));
    }

    [Fact]
    public void PauseEscapeAndQuitMarkTheGameUnfinishedAndStartNewClearsIt()
    {
        StartSinglePlayer("Ada", "Blue");
        Run("wait 5", "tap", "wait 5", "pause");
        Assert.Equal("no", PlayerPrefs.GetString("GameCompleted"));

        // Setting "yes" first proves that Escape itself writes "no"; the value left by the earlier
        // pause would not show this.
        PlayerPrefs.SetString("GameCompleted", "yes");
        Run("key Escape");
        Assert.True(Engine.QuitRequested);
        Assert.Equal("no", PlayerPrefs.GetString("GameCompleted"));

        // Clearing the log means the ballBounce check below counts only this new session.
        Lines.Clear();
        Start(1);
        Run("wait 3", "click StartNewButton", "wait 10");
        Assert.Equal("yes", PlayerPrefs.GetString("GameCompleted"));
        foreach (string key in new[] { "Turn", "DieValueOne", "BluePawn1", "AdaScore" })
        {
            Assert.False(PlayerPrefs.HasKey(key), key);
        }
        // Starting new deletes the turn, dice, pawn and score keys but keeps the player's name.
        Assert.Equal("Ada", PlayerPrefs.GetString("PlayerName"));
        Assert.Contains("sound: ballBounce", Lines);
        Assert.Equal(Find("UIMenu").transform.position, Find("MenuPanel").transform.position);
        Assert.Equal(new Vector3(0f, -800f, 0f), Find("ResumePanel").transform.localPosition);

        // In this state Escape does not request a quit. Pausing and quitting also leave the flag
        // at "yes", unlike during the unfinished game above.
        Run("key Escape");
        Assert.False(Engine.QuitRequested);
        Run("pause", "quit");
        Assert.Equal("yes", PlayerPrefs.GetString("GameCompleted"));
    }
}
