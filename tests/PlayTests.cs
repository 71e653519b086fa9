/*
 * Play tests start a level and drive turns with "tap" (on its own it rolls the dice), "tap" on a
 * named pawn and die-button clicks, using fixed seeds to fix the dice. They check die sprites,
 * pawn block indexes, scores, the current player, tips, the result panel and the camera. Some
 * tests place pawns directly with Begin and Move to reach end-of-board cases without playing them
 * out. StartLocal and LocalTurns build local multiplayer games through the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// This is the computer's name as the menu saved it, used to check that the turn has passed.
    /// </summary>
    static string Computer
    {
        get { return PlayerPrefs.GetString("SystemPlayer"); }
    }

    static void Tip(string expected)
    {
        Assert.Equal(expected, Label("Tips/Label"));
    }

    [Fact]
    public void HumanRollsEntersOnASixMovesWithTheChosenDieAndPassesTheTurn()
    {
        // seed 1: Ada's first roll is six and five
        StartSinglePlayer("Ada", "Blue");
        Run("wait 3", "tap", "wait 3");
        Assert.Equal("Six", Sprite("BlueDieValueOne"));
        Assert.Equal("Five", Sprite("BlueDieValueTwo"));

        // Entering on the six puts the pawn on block 0 and makes the score 20. Moving five with
        // the second die then adds 10, and with both dice used the turn passes.
        Run("tap BluePawn1", "wait 1");
        Assert.Equal(0, PawnOf("BluePawn1").CurrentBlockIndex);
        Assert.Equal("Score: 20", Label("LblBluPlayerScore"));

        Run("click BlueDiceTwoButton", "tap BluePawn1", "wait 1");
        Assert.Equal(5, PawnOf("BluePawn1").CurrentBlockIndex);
        Assert.Equal("Score: 30", Label("LblBluPlayerScore"));
        Assert.Equal(Computer, LevelController.LM.CurrentPlayer);
    }

    [Fact]
    public void WrongHomeYardAndOvershootingPawnsEachGetTheirTip()
    {
        // seed 1: six and five; BluePawn2 is put home and BluePawn3 on block 54
        StartSinglePlayer("Ada", "Blue");
        Run("wait 3", "tap", "wait 3");
        PawnOf("BluePawn2").Begin();
        PawnOf("BluePawn2").Move(57);
        PawnOf("BluePawn3").Begin();
        PawnOf("BluePawn3").Move(54);
        // This wait lets the placed pawns settle before any taps.
        Run("wait 3.5");

        Run("tap GreenPawn1");
        Tip("Choose your own pawn");
        Run("wait 0.2", "tap BluePawn2");
        Tip("Cannot move home pawn");
        // BluePawn1 uses the six to enter, so only the five is left. BluePawn4 is still dormant
        // and needs a six, and BluePawn3 cannot move five from 54.
        Run("wait 0.2", "tap BluePawn1", "wait 0.5", "tap BluePawn4");
        Tip("You need a six to move this BluePawn4 pawn\nChoose Next Move");
        Run("wait 0.2", "tap BluePawn3");
        Tip("Exact value required\nChoose Next Move");
        Assert.Equal(54, PawnOf("BluePawn3").CurrentBlockIndex);
        Assert.Equal(Pawn.pawnState.dormant, PawnOf("BluePawn4").MyState);
    }

    [Fact]
    public void ComputerRollsByItselfEntersAPawnAndPassesTheTurn()
    {
        // seed 4: Ada rolls no six; Delta Green rolls six and four
        StartSinglePlayer("Ada", "Blue", seed: 4);
        // A roll with no six passes the turn. Nine seconds lets the computer roll, enter and move,
        // and hand the turn back.
        Run("wait 3", "tap", "wait 9");

        Assert.Equal(4, PawnOf("GreenPawn1").CurrentBlockIndex);
        Assert.Equal("Score: 30", Label("LblGreenPlayerScore"));
        Assert.Equal("Ada", LevelController.LM.CurrentPlayer);
    }

    [Fact]
    public void DoubleSixesScoreAndGiveBonusRollsAndTheThirdIsAFoul()
    {
        StartSinglePlayer("Ada", "Blue");
        Run("wait 3");
        // Random seed 22 at each roll gives a double six
        string[] pawns = { "BluePawn1", "BluePawn2", "BluePawn3", "BluePawn4" };
        // Each double six adds 50 and each entry adds 20: 0 becomes 50, two entries make 90, the
        // second double six makes 140 and two more entries make 180. Ada keeps the turn after each
        // double.
        for (int roll = 0; roll < 2; roll++)
        {
            Random.seed = 22;
            Run("tap", "wait 3");
            Assert.Equal("Score: " + (90 * roll + 50), Label("LblBluPlayerScore"));
            Run("tap " + pawns[2 * roll], "wait 0.5", "tap " + pawns[2 * roll + 1], "wait 1");
            Assert.Equal("Ada", LevelController.LM.CurrentPlayer);
        }

        Random.seed = 22;
        Run("wait 1.5", "tap", "wait 1.5");
        Assert.StartsWith("Ada Foul!", Label("Tips/Label"));
        Run("wait 1");
        // The third double six is a foul: the score stays at 180 and the turn passes to the
        // computer.
        Assert.Equal("Score: 180", Label("LblBluPlayerScore"));
        Assert.Equal(Computer, LevelController.LM.CurrentPlayer);

        // the foul must not leave Ada's next turn without a roll
        Run("wait 5", "tap", "wait 3");
        Assert.Equal("Ada", LevelController.LM.CurrentPlayer);
        // A die that is not Zero shows that Ada really rolled again.
        Assert.NotEqual("Zero", Sprite("BlueDieValueOne"));
    }

    /// <summary>
    /// Two players tick the two-player box; any other count ticks the four-player box. Each entry
    /// is "Name Team", split on a space, so names must not contain spaces.
    /// </summary>
    void StartLocal(int seed, params string[] players)
    {
        Start(seed);
        Run("wait 10", "click MultiPlayerButton", "wait 3");
        Run(players.Length == 2 ? "click MultiPlayerPanel/TwoPlayersCheckBox" : "click MultiPlayerPanel/FourPlayersCheckBox");
        foreach (string player in players)
        {
            string[] nameTeam = player.Split(' ');
            Run("type MultiPlayerPanel/NameInput " + nameTeam[0], "select TeamPopup Player: " + nameTeam[1], "click AddPlayerButton");
        }
        Run("click MultiPlayerPlayButton", "wait 4");
    }

    /// <summary>
    /// Records the current player before and after each of four roll taps, giving five entries.
    /// This assumes rolls without a six, so each tap passes the turn.
    /// </summary>
    List<string> LocalTurns(int seed, params string[] players)
    {
        StartLocal(seed, players);
        List<string> turns = new List<string> { LevelController.LM.CurrentPlayer };
        for (int i = 0; i < 4; i++)
        {
            Run("tap", "wait 5");
            turns.Add(LevelController.LM.CurrentPlayer);
        }
        return turns;
    }

    [Fact]
    public void LocalTwoPlayersAlternateAndFourGoBlueYellowGreenRed()
    {
        // seed 2: the first three rolls have no six; seed 7: five rolls without a six, Blue drawn first
        Assert.Equal(new[] { "Bo", "Ada", "Bo" }, LocalTurns(2, "Ada Blue", "Bo Green").GetRange(0, 3));
        // Di (Blue) goes first, then Yellow, Green and Red, whatever order the players were added
        // in.
        Assert.Equal(new[] { "Di", "Cy", "Bo", "Ada", "Di" }, LocalTurns(7, "Ada Red", "Bo Green", "Cy Yellow", "Di Blue"));
    }

    [Fact]
    public void LastPawnHomeWinsShowsTheResultAndPlayAgainGivesAFreshMenu()
    {
        Start();
        // Bo's top score of 100 is saved first so that Ada's 110 replaces it.
        PlayerPrefs.SetInt("TopScore", 100);
        PlayerPrefs.SetString("TopScorer", "Bo");
        PlayerPrefs.Save();
        // seed 2: Bo rolls no six, then Ada one and five; three of hers are put home and the last on block 52
        StartLocal(2, "Ada Blue", "Bo Green");
        Run("tap", "wait 5");
        for (int i = 1; i <= 4; i++)
        {
            Pawn pawn = PawnOf("BluePawn" + i);
            pawn.Begin();
            // Three pawns are put home. The fourth, on 52, needs exactly the five chosen below: 52
            // + 5 = 57.
            pawn.Move(i < 4 ? 57 : 52);
        }
        // The first tap above was Bo's roll. This tap is Ada's, and the second die gives the five.
        Run("tap", "wait 6.5", "click BlueDiceTwoButton", "tap BluePawn4", "wait 2");

        // The score panel is removed and the result panel slides to 0.
        Assert.Null(GameObject.Find("UIRoot/Score"));
        Assert.Equal("Ada: WINS", Label("ResultPanel/WinnerName"));
        Assert.Equal("SCORE: 110", Label("ResultPanel/WinnerScore"));
        Assert.Equal("Top Scorer: Ada", Label("ResultPanel/TopScorerName"));
        Assert.Equal("Top Score: 110", Label("ResultPanel/TopScore"));
        Assert.Equal(110, PlayerPrefs.GetInt("TopScore"));
        Assert.Equal(Vector3.zero, Find("ResultPanel").transform.localPosition);

        // The old manager is kept to show that Play again builds a new one, with no players and no
        // saved pawn keys.
        GameManager finished = GameManager.Inst;
        Run("click ResultPlayAgainButton", "wait 1");
        Assert.DoesNotContain(Lines, line => line.StartsWith("error:"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.NotSame(finished, GameManager.Inst);
        Assert.Empty(GameManager.Inst.GetHumanPlayers());
        Assert.False(PlayerPrefs.HasKey("BluePawn1"));
    }

    [Fact]
    public void TurnLabelPawnAndDieHandsTipTimeoutAndBoardZoom()
    {
        // seed 1: six and five; Alpha Green then rolls no six
        StartSinglePlayer("Ada", "Blue");
        Run("wait 3");
        Assert.Equal("Ada turn", Label("LblBluPlayerTurn"));
        Run("tap", "wait 3");
        Assert.Equal(new Vector3(-50f, 150f, 0f), Find("TapPawn/Hand").transform.localPosition);

        Transform camera = Find("Cameras/MainCamera").transform;
        Vector3 overview = camera.position;
        // The first tap on the board zooms the camera lower, and the second returns it to exactly
        // the overview position.
        Run("tap BoardCollider");
        Assert.True(camera.position.y < overview.y);
        Run("wait 0.2", "tap BoardCollider");
        Assert.Equal(overview, camera.position);

        Run("wait 0.2", "tap BluePawn1", "wait 4");
        Tip("Choose Next Move");
        // a newer tip outlives the older tip's timer, then clears after its own 10 s (5 at double speed)
        Run("tap GreenPawn1", "wait 1.5");
        Tip("Choose your own pawn");
        Run("wait 4");
        Tip(string.Empty);

        // Moving five ends Ada's turn. The computer rolls no six, so the turn comes back to Ada.
        // The tap hand appears only once she has rolled.
        Run("tap BluePawn1", "wait 8");
        Assert.Equal("Ada", LevelController.LM.CurrentPlayer);
        Assert.Null(GameObject.Find("BlueOffset/TapHand"));
        Run("tap", "wait 3");
        Assert.NotNull(GameObject.Find("BlueOffset/TapHand"));
    }
}
