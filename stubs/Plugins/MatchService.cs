// Stand-in for the online match service that carried internet games: prints what the game sends.
using UnityEngine;

public static class MatchService
{
    /// <summary>
    /// Sends message to the peers' receiver method: prints "sent: <method> <message>".
    /// </summary>
    public static void Send(string method, string message)
    {
        Engine.Print("sent: " + method + " " + message);
    }
}
