using UnityEngine;

public static class GhettoDebug
{
    /// <summary>
    /// Writes the line to the log. The seconds say how long it should stay on screen; there is no
    /// on-screen log, so they are not used.
    /// </summary>
    public static void Log(string message, float seconds)
    {
        Debug.Log(message);
    }
}
