using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
    readonly Utility ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;

    [Fact]
    public void ColoursThemesAndNamesAreCheckedAndMapped()
    {
        string[] teams = { "Blue", "Red", "Yellow", "Green" };
        Color[] colours = { Color.blue, Color.red, Color.yellow, Color.green };
        for (int i = 0; i < teams.Length; i++)
        {
            Assert.Equal(teams[i], ut.GetColorInString(colours[i]));
            Assert.Equal(colours[i], ut.GetColorFromString(teams[i]));
            Assert.True(ut.IsValidTeamColor(colours[i]));
            Assert.True(ut.ValidCompPlayerName("Delta " + teams[i]));
        }
        Assert.Equal("White", ut.GetColorInString(Color.white));
        Assert.Equal(string.Empty, ut.GetColorInString(Color.cyan));
        Assert.Equal(Color.white, ut.GetColorFromString("White"));
        Assert.Equal(Color.white, ut.GetColorFromString("blue"));
        Assert.False(ut.IsValidTeamColor(Color.white));
        Assert.False(ut.IsValidTeamColor(Color.black));

        Assert.True(ut.IsValidTheme("LivingRoom") && ut.IsValidTheme("CoffeeShop") && ut.IsValidTheme("Wilderness"));
        Assert.False(ut.IsValidTheme("StoneWall"));
        Assert.False(ut.IsValidTheme("livingroom"));

        Assert.True(ut.ValidCompPlayerName("Alpha Red") && ut.ValidCompPlayerName("Beta Red") && ut.ValidCompPlayerName("Gamma Red"));
        foreach (string name in new[] { "", "Ada", "Gamma", "Gamma White", "Gamma green", "Gamma  Green", "Omega Green", "Gamma Green Jr" })
        {
            Assert.False(ut.ValidCompPlayerName(name), name);
        }

        Assert.Equal("BluePawn1", ut.GetPawnName(0, "Blue"));
        Assert.Equal("GreenPawn4", ut.GetPawnName(3, "Green"));
        Assert.True(ut.ValidPawn("YellowPawn4") && ut.ValidPawn("RedPawn1"));
        foreach (string name in new[] { "RedPawn0", "RedPawn5", "WhitePawn1", "Ada", "BoardCollider" })
        {
            Assert.False(ut.ValidPawn(name), name);
        }
    }

    [Fact]
    public void ResetDeletesTheSavedGameAndKeepsSettingsPlayersAndTopScore()
    {
        Start();
        Run("wait 1");
        string[] names = { "PlayerName", "Ada", "SystemPlayer", "Gamma Green", "Player1Name", "Bo", "Player4Name", "Di",
            "PlayerTeam", "Red", "Player1Team", "Yellow", "Theme", "Wilderness", "TopScorer", "Bo" };
        for (int i = 0; i < names.Length; i += 2)
        {
            PlayerPrefs.SetString(names[i], names[i + 1]);
        }
        string[] gone = { "Turn", "DieValueOne", "DieValueTwo", "BluePawn1", "RedPawn4", "YellowPawn2", "GreenPawn3",
            "AdaScore", "Gamma GreenScore", "BoScore", "DiScore" };
        string[] kept = { "TopScore", "EveScore" };
        foreach (string key in gone)
        {
            PlayerPrefs.SetInt(key, 5);
        }
        foreach (string key in kept)
        {
            PlayerPrefs.SetInt(key, 5);
        }

        ut.RetriveAndResetSavedData();

        foreach (string key in gone)
        {
            Assert.False(PlayerPrefs.HasKey(key), key);
        }
        Assert.Equal(5, PlayerPrefs.GetInt("TopScore"));
        Assert.Equal(5, PlayerPrefs.GetInt("EveScore"));
        for (int i = 0; i < names.Length; i += 2)
        {
            Assert.Equal(names[i + 1], PlayerPrefs.GetString(names[i]));
        }
        foreach (string key in new[] { "musicOn", "soundOn", "gameTipOn", "naijaSoundOn" })
        {
            Assert.True(PlayerPrefs.HasKey(key), key);
        }
    }
}
