/*
 * The start: a console program that plays the engine's part. It registers the three scenes as the
 * build list, boots the game (PlayerPrefs and the screenshot live in Data/ beside the program) and
 * reads commands, one a line, from standard input until quit or the end of the input.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Boot(Path.Combine(AppContext.BaseDirectory, "Data"));
        string line;
        // Host.quit is checked before each read, so the loop stops when the game sets quit,
        // without waiting for another line. It also stops at the end of input, or when Run returns
        // false for "quit".
        while (!Host.quit && (line = Console.ReadLine()) != null && Commands.Run(line))
        {
        }
    }
}

public static class Commands
{
    public const string Help = "commands: wait S | click NAME | down NAME | up NAME | drag NAME X Y | key escape | focus true|false | pause true|false | show | quit";

    /// <summary>Runs one command line; false once it is quit.</summary>
    public static bool Run(string line)
    {
        // Runs of spaces are dropped, so a word can't contain a space. An object named "Main
        // Camera" can't be addressed by click, down, up or drag.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line is neither echoed nor given a frame.
        if (words.Length == 0) return true;
        Console.WriteLine("> " + string.Join(" ", words));
        // wait, show, key and unknown words return at once. focus, pause and the four touch
        // commands break out instead and get one Host.Frame at the end.
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // The seconds are parsed with the invariant culture and handed to Host.Run, for
                // example "wait 1.5".
                Host.Run(Number(words[1]));
                return true;
            case "show":
                foreach (GameObject root in Host.Roots) Show(root.transform, 0);
                return true;
            case "key":
                // Case is ignored, so "escape" and "Escape" give the same KeyCode.
                Host.Key(Enum.Parse<KeyCode>(words[1], true));
                return true;
            case "focus":
                Host.Send("OnApplicationFocus", bool.Parse(words[1]));
                break;
            case "pause":
                Host.Send("OnApplicationPause", bool.Parse(words[1]));
                break;
            case "click":
            case "down":
            case "up":
            case "drag":
                Touch(words);
                break;
            default:
                Console.WriteLine(Help);
                return true;
        }
        // One frame runs after each focus, pause or touch, so the game handles the event before
        // the next command is read.
        Host.Frame();
        return true;
    }

    static void Touch(string[] words)
    {
        // GameObject.Find matches by name. Several objects share names (Rate, Home, Settings,
        // Replay), so which one is reached depends on which panels are active.
        GameObject target = GameObject.Find(words[1]);
        Button button = target == null ? null : target.GetComponent<Button>();
        Pointer pointer = target == null ? null : target.GetComponent<Pointer>();
        // A Button wins over a Pointer for click. The other three words, and a click on an object
        // without a Button, go to the Pointer.
        if (words[0] == "click" && button != null) Host.Safe(button.onClick.Invoke);
        else if (pointer == null) Console.WriteLine("no active object " + words[1] + " takes " + words[0]);
        else if (words[0] == "click") Fire(pointer.down, pointer.up, pointer.click);
        else if (words[0] == "down") Fire(pointer.down);
        else if (words[0] == "up") Fire(pointer.up);
        else
        {
            // The pointer is moved to X Y before drag and endDrag fire. One drag command is
            // therefore a single move followed by release.
            Host.Pointer(Number(words[2]), Number(words[3]));
            Fire(pointer.drag, pointer.endDrag);
        }
    }

    static void Fire(params Action[] calls)
    {
        foreach (Action call in calls)
        {
            if (call != null) Host.Safe(call);
        }
    }

    /// <summary>Prints an active object, its text, sprite, fill and local position, then its children.</summary>
    static void Show(Transform t, int depth)
    {
        // An inactive object ends the walk for its whole subtree, since its children are never
        // visited.
        if (!t.gameObject.activeSelf) return;
        string line = new string(' ', 2 * depth) + t.gameObject.name;
        Text text = t.GetComponent<Text>();
        // A faded label prints as, for example, Score "120" alpha 0.5 (-200, 580). Line breaks in
        // the text become spaces so each object stays on one line.
        if (text != null) line += " \"" + text.text.Replace("\n", " ") + "\"" + (text.color.a < 1 ? " alpha " + Format(text.color.a) : "");
        Image image = t.GetComponent<Image>();
        // A disabled Image prints nothing. An Image with no sprite prints [], and fill shows only
        // below 1, so a half-filled bar prints " fill 0.5".
        if (image != null && image.enabled) line += " [" + (image.sprite == null ? "" : image.sprite.name) + "]" + (image.fillAmount < 1 ? " fill " + Format(image.fillAmount) : "");
        Console.WriteLine(line + " (" + Format(t.localPosition.x) + ", " + Format(t.localPosition.y) + ")");
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// This prints at most two decimals and drops trailing zeros: 1 gives "1", 0.333 gives "0.33",
    /// -2.5 gives "-2.5".
    /// </summary>
    static string Format(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
