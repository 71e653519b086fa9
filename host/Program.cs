// Stands in for Unity's player and the game's scenes: builds the scenes' objects in code and turns typed commands into touches.
using System;
using UnityEngine;

/// <summary>
/// Starts the game with `--seed N` (default 1) and runs each line of standard input as a command
/// until a `quit` or the end of input, which quits too.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int seed = 1;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--seed")
            {
                seed = int.Parse(args[i + 1]);
            }
        }

        Game.Start(seed);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Game.Run(line);
        }
        if (!Engine.QuitRequested)
        {
            Game.Run("quit");
        }
    }
}
