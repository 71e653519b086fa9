// Stand-in for the online match service that carried internet games: records what the game sends.
using System.Collections.Generic;
using UnityEngine;

public static class MatchService
{
    /// <summary>
    /// Every message sent, as "<method> <message>", oldest first.
    /// </summary>
    public static List<string> Sent = new List<string>();

    /// <summary>
    /// Sends message to the peers' receiver method: records it and prints "sent: <method> <message>".
    /// </summary>
    public static void Send(string method, string message)
    {
        string line = method + " " + message;
        Sent.Add(line);
        Engine.Print("sent: " + line);
    }
}
