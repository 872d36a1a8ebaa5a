using UnityEngine;

/// <summary>
/// Writes the game's messages and errors to the engine's log.
/// </summary>
public static class Logger
{
    public static void Message(string message)
    {
        Debug.Log(message);
    }

    public static void Message(string where, string what)
    {
        Debug.Log(where + ": " + what);
    }
}
