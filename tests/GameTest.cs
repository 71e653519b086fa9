using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host afresh (its own PlayerPrefs file, a fixed seed, the Menu scene) and types
/// commands through the host's own command runner.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Lines = new List<string>();
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "ludo-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Engine.Output = Lines.Add;
    }

    /// <summary>Starts the program as the README does, with the given seed.</summary>
    protected void Start(int seed = 1)
    {
        Game.Start(seed);
    }

    /// <summary>Types each command line.</summary>
    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Run(command);
        }
    }

    protected static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    protected static string Label(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    protected static string Sprite(string path)
    {
        return Find(path).GetComponent<UISprite>().spriteName;
    }

    protected static Pawn PawnOf(string name)
    {
        return Find(name).GetComponent<Pawn>();
    }

    /// <summary>Starts from the menu and begins a single-player game as a user types it.</summary>
    protected void StartSinglePlayer(string name, string team, string theme = "LivingRoom", int seed = 1)
    {
        Start(seed);
        Run("wait 10", "click SinglePlayerButton", "wait 3", "type SinglePlayerPanel/NameInput " + name,
            "click SinglePlayerPanel/" + team, "click SinglePlayerPanel/" + theme, "click SinglePlayerPlayButton", "wait 1");
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        File.Delete(PrefsFile);
    }
}
