using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-wide log. Write always goes to the console; while printToScreen is set the latest lines are
/// also kept and drawn over the game by the component that GameManager adds.
/// </summary>
public class DebugMessages : MonoBehaviour
{
    public static bool printToScreen;

    const int maxLines = 20;
    static List<string> lines = new List<string>();

    public static void Write(object message)
    {
        Debug.Log(message);
        if (!printToScreen)
            return;
        lines.Add(message == null ? "null" : message.ToString());
        if (lines.Count > maxLines)
            lines.RemoveAt(0);
    }

    void OnGUI()
    {
        GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), string.Join("\n", lines.ToArray()));
    }
}
