/*
 * Tests of internet play drive the game with "invite", "turn" and "receive" commands and check two
 * things: what the scene shows and the "sent:" lines the game logs for each outgoing message. Join
 * starts the host, stores the local name, invites and waits for the level to load. Peer messages
 * are comma-separated: the kind first, then its fields, then the sender's name last. Valid
 * messages must change the sender's team's dice, pawns and labels. Malformed ones must change
 * nothing. Disconnects, errors and bad invite data must land in the StoneWall scene with a
 * message.
 */
using UnityEngine;
using Xunit;

public class InternetTests : GameTest
{
    /// <summary>
    /// Every outgoing message is logged as this prefix plus its payload, for example "sent:
    /// ReceiveCurrentPlayerStateMessage dice,6,5,True,Ada".
    /// </summary>
    const string Sent = "sent: ReceiveCurrentPlayerStateMessage ";

    // the match service knows the local player by the name saved in the menus
    void Join(string players, string data, float wait)
    {
        Start(1);
        // Set after Start and before the invite, so that Ada in the invite data becomes the local
        // Blue player used by "turn Ada" below.
        PlayerPrefs.SetString("PlayerName", "Ada");
        Run("invite " + players + " " + data, "wait " + wait);
    }

    // seed 1: Ada's own roll gives 6 and 5
    [Fact]
    public void PeersAreAppliedOwnMovesAreSentAndAPauseDisconnects()
    {
        // The count comes first, then name;team entries and the theme last. Here the four entries
        // match the count of 4, whereas a mismatch is rejected as "Invalid data" in the last test.
        Join("4", "Ada;Blue,Bob;Yellow,Cy;Green,Di;Red,LivingRoom", 4f);
        Assert.Equal(GameState.internetFourPlayer, GameManager.Inst.State);

        // Bob's dice of 6 and 3 must show on the Yellow dice sprites as Six and Three.
        Run("turn Bob", "receive roll,rolling dice ...,Bob", "receive dice,6,3,True,Bob");
        Assert.Equal("Bob rolling dice ...", Label("LblYellowPlayerTurn"));
        Assert.Equal("Six", Sprite("YellowDieValueOne"));
        Assert.Equal("Three", Sprite("YellowDieValueTwo"));

        // A begin followed by a 3-block move leaves YellowPawn1 on index 3 with a score of 30.
        // "turn Zed" names no invited player, so it only writes to DCLog.
        Run("receive begin,YellowPawn1,Bob", "receive move,YellowPawn1,3,Bob", "wait 2", "receive VCEnabled,Bob", "turn Zed");
        Assert.Equal(3, PawnOf("YellowPawn1").CurrentBlockIndex);
        Assert.Equal("Score: 30", Label("LblYellowPlayerScore"));
        Assert.StartsWith("Bob like to chat!", Label("VoiceChatMessage"));
        Assert.Equal("\nPlayer Zed not Found", Find("DCLog").GetComponent<GUIText>().text);

        // Ada plays locally: the first tap rolls, the first pawn tap enters on the six and the
        // second moves by five. The foreach then checks that each of those steps was sent.
        Run("turn Ada", "tap", "wait 5", "tap BluePawn1", "wait 2", "tap BluePawn1", "wait 2");
        Assert.Equal(5, PawnOf("BluePawn1").CurrentBlockIndex);
        foreach (string message in new[] { "roll,rolling dice ...,Ada", "dice,6,5,True,Ada", "begin,BluePawn1,Ada", "move,BluePawn1,5,Ada" })
        {
            Assert.Contains(Sent + message, Lines);
        }

        // A pause from a peer ends the match and names that peer on StoneWall.
        Run("receive GamePaused,Bob", "wait 1");
        Assert.Equal("StoneWall", Application.loadedLevelName);
        Assert.Equal("\nBobplayer\ngot disconnected\nDisconnecting ...", Label("StoneWallMessage"));
    }

    [Fact]
    public void PeerMessagesWithTooFewFieldsBadNumbersOrUnknownPlayersAreDropped()
    {
        Join("4", "Ada;Blue,Bob;Yellow,Cy;Green,Di;Red,LivingRoom", 4f);
        Run("turn Bob", "receive dice,6,3,True,Bob");
        // Each message fails one check: too few fields, a non-number in a number field, a sender
        // not in the match (Zed), or the unknown kind "hello". The state set by the earlier dice
        // message must stay as it was, and no "error:" line may appear.
        Run("receive roll", "receive roll,x", "receive roll,x,Zed", "receive dice,2,3,True", "receive dice,x,3,True,Bob",
            "receive dice,2,3,True,Zed", "receive begin,YellowPawn1", "receive begin,YellowPawn1,Zed",
            "receive move,YellowPawn1,3", "receive move,YellowPawn1,x,Bob", "receive move,YellowPawn1,3,Zed", "receive hello,Bob");
        Assert.Equal("Six", Sprite("YellowDieValueOne"));
        Assert.Equal("Three", Sprite("YellowDieValueTwo"));
        Assert.Equal(-1, PawnOf("YellowPawn1").CurrentBlockIndex);
        Assert.Equal("Score: 0", Label("LblYellowPlayerScore"));
        Assert.DoesNotContain(Lines, l => l.StartsWith("error:"));

        // a score that is no number, a repeated name and a trailing name are skipped
        Run("receive win,Bob,Ada,9x,Bob,130,Bob,5,Cy", "receive VCDissabled,Bob");
        Assert.Equal("Bob: WINS", Label("WinnerName"));
        Assert.Equal("SCORE: 130", Label("WinnerScore"));
        Assert.Equal("Top Score: 130", Label("TopScore"));
        Assert.Equal("Bob muted voice chat", Label("VoiceChatMessage"));

        // With MPGameOn false, LevelIncorrect and Error are ignored and the level stays loaded.
        GameManager.Inst.MPGameOn = false;
        Run("receive LevelIncorrect,Bob", "receive Error,Bob", "wait 1");
        Assert.Equal("LivingRoom", Application.loadedLevelName);

        GameManager.Inst.MPGameOn = true;
        Run("receive LevelIncorrect,Bob");
        // LevelIncorrect only saves its message under the "stoneWall" key. The later Error
        // overwrites that key, which is why the label shows the Error text.
        Assert.Equal("\nBobplayer\nhas incorrect Scene\nstart over\nDisconnecting ...", PlayerPrefs.GetString("stoneWall"));
        Run("receive Error,Bob", "wait 1");
        Assert.Equal("StoneWall", Application.loadedLevelName);
        Assert.Equal("\nBobplayer\nhas encounter with errors\nstart over\nDisconnecting ...", Label("StoneWallMessage"));
    }

    [Fact]
    public void InviteDataJoinsTheTwoPlayerFormAndBadDataGoesToStoneWall()
    {
        // a failed invite leaves none of its players to the next
        Join("2", "Cy;Green,Bob;Pink,LivingRoom", 1.5f);
        Run("invite 2 Ada;Red,Bob;Yellow,CoffeeShop", "wait 1.5");
        Assert.Equal("CoffeeShop", Application.loadedLevelName);
        Assert.Equal(GameState.internetTwoPlayer, GameManager.Inst.State);
        Assert.Equal(Color.red, GameManager.Inst.LocalPlayerColor);
        // Pawns sit under their player's object, and nothing from Cy's failed invite remains.
        Assert.NotNull(GameObject.Find("Bob/YellowPawn1"));
        Assert.Null(GameObject.Find("GreenPawn1"));

        // Each row holds a count, the invite data and the expected start of the message: Pink is
        // not a team, three players are given for a count of 2, and Moon is not a theme.
        string[,] bad =
        {
            { "4", "Ada;Blue,Bob;Pink,Cy;Green,Di;Red,LivingRoom", "\n error in transit: team color" },
            { "2", "Ada;Blue,Bob;Green,Cy;Red,LivingRoom", "\nInvalid data" },
            { "2", "Ada;Blue,Bob;Green,Moon", "\n error in transit: theme" },
        };
        for (int i = 0; i < bad.GetLength(0); i++)
        {
            // Cleared so that the Contains check below sees only this join's Error message.
            Lines.Clear();
            Join(bad[i, 0], bad[i, 1], 1.5f);
            Assert.Contains(Sent + "Error,Ada", Lines);
            Assert.Equal("StoneWall", Application.loadedLevelName);
            Assert.Equal(bad[i, 2] + "\nDisconnecting ...", Label("StoneWallMessage"));
        }
    }
}
