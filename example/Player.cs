/*
 * Plays one typed command at a time against the built scenes: button taps, tool presses and
 * releases, drags, keys, waits and show. Press, release and click find handlers in Scenes.Pointer,
 * and click also runs the button's onClick. Every handler goes through Run, so an error is
 * reported and the command still completes. After each command except wait and show, one frame
 * runs, and a second one runs if the active scene changed.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's typed input, delivered as Unity's event system would: each command is followed by
/// a frame.
/// </summary>
public static class Player
{
    /// <summary>
    /// The object of the last press, kept so that the matching release reaches the same handlers.
    /// </summary>
    static GameObject pressed;

    public static void Do(string line)
    {
        // Splits on spaces and drops empty words, so a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            switch (words[0])
            {
                case "click":
                    // A missing argument throws IndexOutOfRangeException, which is caught and
                    // reported below.
                    Click(words[1]);
                    break;
                case "press":
                    pressed = Active(words[1]);
                    Host.MouseHeld = true;
                    Handler(pressed, 0);
                    break;
                case "release":
                    Host.MouseHeld = false;
                    // With no press before it, nothing runs, because Handler skips a null target.
                    Handler(pressed, 1);
                    pressed = null;
                    break;
                case "drag":
                    // The dx and dy offsets are optional and default to 0.
                    Drag(Active(words[1]), Active(words[2]), words.Length > 3 ? Number(words[3]) : 0f, words.Length > 4 ? Number(words[4]) : 0f);
                    break;
                case "key":
                    // An unknown key name throws ArgumentException and is reported like other bad
                    // input.
                    Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "wait":
                    // wait and show return before the frame below.
                    Host.Run(Number(words[1]));
                    return;
                case "show":
                    Host.Show();
                    return;
                default:
                    throw new ArgumentException("unknown command");
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Host.Out.WriteLine("? " + line + ": " + e.Message);
            return;
        }
        string scene = SceneManager.GetActiveScene().name;
        Host.Frame();
        // A scene loaded at the end of that frame is seen after its first frame, as in Unity.
        if (SceneManager.GetActiveScene().name != scene)
            Host.Frame();
    }

    static float Number(string word)
    {
        // Invariant culture, so a decimal is always written with a dot.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Active(string name)
    {
        // GameObject.Find returns only active objects.
        GameObject go = GameObject.Find(name);
        if (!go)
            throw new ArgumentException("no active object named " + name);
        return go;
    }

    static void Handler(GameObject target, int which)
    {
        // Objects with no Pointer entry are ignored.
        if (target && Scenes.Pointer.TryGetValue(target, out UnityAction[] handlers))
            Run(handlers[which]);
    }

    static void Run(UnityAction action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Errors from game code go to Host.Error instead of ending the command.
            Host.Error(e);
        }
    }

    /// <summary>
    /// A tap on the active button NAME; an active child button covering it (a lock) takes the tap.
    /// </summary>
    static void Click(string name)
    {
        // Takes the first match, in Buttons order, that is active in the hierarchy.
        Button button = Scenes.Buttons.FirstOrDefault(b => b && b.name == name && b.gameObject.activeInHierarchy);
        if (!button)
            throw new ArgumentException("no active button named " + name);
        for (int i = 0; i < button.transform.childCount; i++)
        {
            Button cover = button.transform.GetChild(i).GetComponent<Button>();
            if (cover && cover.gameObject.activeSelf)
                button = cover;
        }
        if (!button.interactable)
        {
            Host.Out.WriteLine("(" + button.name + " is not interactable)");
            return;
        }
        // Same order as a real tap: the press handler, then the click listeners, then the release
        // handler.
        Handler(button.gameObject, 0);
        Run(button.onClick.Invoke);
        Handler(button.gameObject, 1);
    }

    /// <summary>
    /// Moves the tool so that its brush tip (or the tool itself, without one) lies over the target.
    /// </summary>
    static void Drag(GameObject tool, GameObject target, float dx, float dy)
    {
        Transform tip = Tip(tool.transform) ?? tool.transform;
        // Only x and y change. For example, a tool at (10, 0) with its tip at (10, -0.5), dragged
        // to a target at (0, 1), shifts by (-10, 1.5), which leaves the tip on (0, 1).
        Vector3 shift = target.transform.position + new Vector3(dx, dy, 0) - tip.position;
        tool.transform.position = tool.transform.position + new Vector3(shift.x, shift.y, 0);
    }

    static Transform Tip(Transform t)
    {
        // Depth-first: the object itself, then each child's subtree in order; the first BrushTip
        // found wins.
        if (t.name == "BrushTip")
            return t;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform tip = Tip(t.GetChild(i));
            if (tip != null)
                return tip;
        }
        return null;
    }
}
