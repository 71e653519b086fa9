/*
 * Drives a single-player game as Blue through the GameTest harness and checks the board's rules:
 * refused moves, capture, stacking own pawns, going home, each colour's path, top-score saving and
 * colour lookups. Most tests place pawns directly, let time pass with Run("wait …") so the game
 * reacts, then assert on state, block index, position or saved preferences.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
    /// <summary>
    /// UpdateHomer is private, so it can only be reached by name. Added to the player's object,
    /// this component counts how often the game invoked it.
    /// </summary>
    class HomeProbe : MonoBehaviour
    {
        public int Homers;

        void UpdateHomer()
        {
            Homers++;
        }
    }

    // Blue (Ada) against Green; with no main camera the players wait, as while the dice show
    GameObject Board()
    {
        StartSinglePlayer("Ada", "Blue");
        GameObject camera = Find("Cameras/MainCamera");
        camera.SetActive(false);
        return camera;
    }

    /// <summary>
    /// Begin takes the pawn out of its yard, then Move advances it. The tests treat index as the
    /// block on the pawn's own colour's path, where 57 is the last block.
    /// </summary>
    static Pawn Place(string name, int index)
    {
        Pawn pawn = PawnOf(name);
        pawn.Begin();
        pawn.Move(index);
        return pawn;
    }

    /// <summary>
    /// Only x and z are compared, so a pawn resting at another height above the point still passes.
    /// </summary>
    static void AssertAt(string point, Pawn pawn)
    {
        Vector3 at = Find("BlockSystem/" + point).transform.position;
        Assert.Equal(at.x, pawn.transform.position.x);
        Assert.Equal(at.z, pawn.transform.position.z);
    }

    [Fact]
    public void CheckPathValidRefusesEachIllegalMove()
    {
        Board();
        Pawn blue = PawnOf("BluePawn1");
        bool exact;
        // A pawn still in its yard can't move, and once out, a move of zero is refused.
        Assert.False(blue.CheckPathValid(1, false, out exact));
        blue.Begin();
        Assert.False(blue.CheckPathValid(0, false, out exact));

        // Green's block 29 is Blue's block 3
        Place("GreenPawn1", 29);
        Place("GreenPawn2", 29);
        Assert.False(blue.CheckPathValid(5, false, out exact));
        Assert.True(blue.CheckPathValid(5, true, out exact));
        Assert.False(blue.CheckPathValid(3, true, out exact));

        Place("BluePawn2", 8);
        Place("BluePawn3", 8);
        Place("BluePawn4", 8);
        // Landing with 8 on three Blue pawns is refused. A 7 stops one short and is allowed, with
        // exact false.
        Assert.False(blue.CheckPathValid(8, true, out exact));
        Assert.True(blue.CheckPathValid(7, true, out exact));
        Assert.False(exact);

        // From 54 the last block is 3 away. A move of 4 overshoots and is refused, with exact
        // true.
        blue.Move(54);
        Assert.False(blue.CheckPathValid(4, false, out exact));
        Assert.True(exact);
        Assert.True(blue.CheckPathValid(3, false, out exact));
    }

    [Fact]
    public void LandingOnAnOpponentSendsItToItsYard()
    {
        Board();
        Pawn green = Place("GreenPawn1", 29);
        Run("wait 2");
        Pawn blue = Place("BluePawn1", 3);
        Run("wait 1");

        Assert.Equal(Pawn.pawnState.dormant, green.MyState);
        Assert.Equal(-1, green.CurrentBlockIndex);
        AssertAt("SpawnPoint_Green_1", green);
        Assert.Equal("Blue", blue.GetBlock(3).GetComponent<Block>().OccupantColor);
    }

    [Fact]
    public void ComputerCapturesBeforeEnteringAndBlocksBeforeMoving()
    {
        // die two's six takes the hunter onto the prey (Blue's 34 is Green's 8), die one's three the blocker onto GreenPawn3
        GameObject camera = Board();
        // Green's 8 is Blue's (26 + 8) mod 52 = 34, six ahead of the hunter. The blocker on 20 is
        // three behind GreenPawn3.
        Pawn hunter = Place("GreenPawn1", 2);
        Pawn prey = Place("BluePawn1", 34);
        Pawn blocker = Place("GreenPawn2", 20);
        Place("GreenPawn3", 23);
        Run("wait 3");
        LevelController.LM.localPlayerTurn = true;
        LevelController.LM.DecideTurn();
        // Random seed 21 at the computer's roll gives three and six
        Random.seed = 21;
        camera.SetActive(true);
        Run("wait 7.5");

        Assert.Equal(Pawn.pawnState.dormant, prey.MyState);
        Assert.Equal(8, hunter.CurrentBlockIndex);
        Assert.Equal(23, blocker.CurrentBlockIndex);
        Assert.Equal(Pawn.pawnState.dormant, PawnOf("GreenPawn4").MyState);
        Assert.Equal("Ada", LevelController.LM.CurrentPlayer);
    }

    [Fact]
    public void OwnPawnLandingHidesTheEarlierUntilUnhiddenOrLeftAlone()
    {
        Board();
        Pawn first = Place("BluePawn1", 4);
        Run("wait 1");
        Pawn second = Place("BluePawn2", 4);
        Run("wait 1");

        // A second own pawn on a block hides the first, disables its collider and makes the block
        // a double.
        Assert.True(first.Hidden);
        Assert.False(first.collider.enabled);
        Assert.False(second.Hidden);
        Assert.Equal(Block.kind.doubleBlock, first.GetBlock(4).GetComponent<Block>().Kind);
        first.Unhide();
        Assert.False(first.Hidden);

        Place("BluePawn3", 4);
        Run("wait 1");
        Assert.True(first.Hidden && second.Hidden);
        // When the third pawn moves off, the first shows again while the second stays hidden.
        PawnOf("BluePawn3").Move(1);
        Assert.False(first.Hidden);
        Assert.True(second.Hidden);
    }

    [Fact]
    public void ExactValueTakesAPawnHome()
    {
        Board();
        HomeProbe probe = Find("Ada").AddComponent<HomeProbe>();
        Pawn pawn = Place("BluePawn1", 55);
        Run("wait 3");
        // 55 + 2 = 57 exactly, so the pawn goes home: it saves 57 under its name and triggers one
        // UpdateHomer.
        pawn.Move(2);
        Run("wait 0.5");

        Assert.Equal(Pawn.pawnState.home, pawn.MyState);
        Assert.Equal(57, PlayerPrefs.GetInt("BluePawn1"));
        AssertAt("HomePoint_Blue_1", pawn);
        Assert.Equal(1, probe.Homers);
    }

    [Fact]
    public void EachColourGoesRoundTheSharedSquaresThenHomeToTheCentre()
    {
        StartSinglePlayer("Ada", "Blue");
        string[] colours = { "Blue", "Yellow", "Green", "Red" };
        List<GameObject> blue = BlockSystem.BS.GetPath("Blue");
        Assert.Equal(new Vector3(-10.5f, 1f, 1.5f), blue[0].transform.position);
        Assert.Equal(new Vector3(0f, 1f, 0f), blue[57].transform.position);
        for (int k = 0; k < 4; k++)
        {
            List<GameObject> path = BlockSystem.BS.GetPath(colours[k]);
            Assert.Equal(58, path.Count);
            // Colour k's first 52 blocks are Blue's shared squares shifted 13·k, wrapping at 52.
            // Block 57 is the one centre all colours share.
            for (int i = 0; i < 52; i++)
            {
                Assert.Same(blue[(13 * k + i) % 52], path[i]);
            }
            Assert.Same(blue[57], path[57]);
            Assert.Equal(13 * k, path[0].GetComponent<Block>().OccupantBlockId("Blue"));
            // Block 52 is off the shared ring, so the next colour has no index for it.
            Assert.Equal(-1, path[52].GetComponent<Block>().OccupantBlockId(colours[(k + 1) % 4]));
            List<GameObject> homes = BlockSystem.BS.GetHomePoints(colours[k]);
            Assert.Equal(4, homes.Count);
            Assert.All(homes, h => Assert.Equal(57, h.GetComponent<Block>().OccupantBlockId(colours[k])));
        }
    }

    [Fact]
    public void TopScoreIsSavedOnlyWhenBeaten()
    {
        Start();
        PlayerPrefs.SetInt("TopScore", 100);
        PlayerPrefs.SetString("TopScorer", "Bo");
        PlayerPrefs.Save();
        StartSinglePlayer("Ada", "Blue");
        GameOver result = Find("ResultPanel").GetComponent<GameOver>();

        // Ada's 100 only ties Bo's saved 100, so the labels and the saved name stay Bo's.
        result.ShowResult("Ada", new Dictionary<string, int> { { "Ada", 100 }, { "Cy", 60 } });
        Assert.Equal("Top Scorer: Bo", Label("ResultPanel/TopScorerName"));
        Assert.Equal("Top Score: 100", Label("ResultPanel/TopScore"));
        Assert.Equal("Bo", PlayerPrefs.GetString("TopScorer"));
    }

    [Fact]
    public void AnUnknownColourHasNoNextTeamAndNoOpponent()
    {
        Start();
        Run("wait 0.1");
        Assert.Equal(Color.white, GameManager.Inst.GetNextTeamColor(Color.white));
        // White is no team colour and comes back unchanged. Lower-case "blue" gives no opponent.
        Assert.Equal(string.Empty, GameManager.Inst.GetOpponentTeamColor("blue"));
    }
}
