// The start: loads the Start scene, then reads a player's commands, one a line, and runs a frame
// after each. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds and loads Start, then runs one frame so the new scene's behaviours get their Start
    /// before the first command; every command is followed by one more frame, and the loop ends at
    /// end of input or once Application.Quit has been called.
    /// </summary>
    public static void Main()
    {
        Scenes.Load();
        EngineHost.Frame();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line.Trim()));
            EngineHost.Frame();
        }
        if (EngineHost.QuitRequested) Console.WriteLine("the game quit");
    }

    // Carries out one command and says what came of it.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The line after the first word, inner spaces kept; it relies on the line starting with
        // that word, as Main's Trim ensures, and is empty for a one-word command.
        string rest = words.Length > 1 ? line.Substring(words[0].Length).Trim() : "";
        // An empty line gives null here, which no case matches, so it gets the usage text, as does
        // any command whose when clause fails.
        switch (words.FirstOrDefault())
        {
            case "click":
                return EngineHost.Tap(GameObject.Find(rest)) ? "tapped " + rest : "nothing to tap at " + rest;
            case "send" when words.Length >= 3:
                GameObject target = GameObject.Find(words[1]);
                if (target == null) return "no active object " + words[1];
                // The optional fourth word goes as an int when it parses, else as text: send X M 3
                // passes 3, send X M on passes "on"; later words are ignored.
                object arg = words.Length < 4 ? null : int.TryParse(words[3], out int n) ? n : words[3];
                target.SendMessage(words[2], arg);
                return "sent " + words[2] + " to " + words[1];
            case "key" when rest == "escape":
                EngineHost.Press(KeyCode.Escape);
                EngineHost.Frame(); // the frame that reads the key; the one after shows its outcome
                return "pressed escape";
            // Runs whole frames of 1/32 s while the count is below the seconds: wait 0.1 runs four
            // (at 0, 0.03125, 0.0625 and 0.09375), and Main adds one more.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
                EngineHost.Run(seconds);
                return "waited " + seconds + " s";
            case "show":
                return Show();
            default:
                return "commands: click PATH | send PATH METHOD [ARG] | key escape | wait SECONDS | show";
        }
    }

    static string Show()
    {
        var lines = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        foreach (GameObject root in EngineHost.Roots) Show(root.transform, "", lines);
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// An inactive object is skipped with its whole subtree; each line starts with the slash-joined
    /// path from its root, a form that click and send accept.
    /// </summary>
    static void Show(Transform t, string parentPath, List<string> lines)
    {
        if (!t.gameObject.activeSelf) return;
        string path = parentPath + t.gameObject.name;
        lines.Add((path + " " + string.Join(", ", t.gameObject.GetComponents<Component>().Select(Shows).Where(s => s != null))).TrimEnd());
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/", lines);
    }

    /// <summary>
    /// The first matching arm wins; a disabled sprite renderer, a source that neither plays nor has
    /// had a one-shot, and an animator never played show nothing.
    /// </summary>
    static string Shows(Component c) => c switch
    {
        Text text => "text \"" + text.text + "\"",
        SpriteRenderer r when r.enabled => "sprite " + r.sprite?.name,
        Image image => "image " + image.sprite?.name,
        Button button => "interactable " + button.interactable,
        CanvasGroup group => "alpha " + group.alpha,
        AudioSource a when a.isPlaying || a.oneShot != null =>
            string.Join(" ", new[] { a.isPlaying ? "playing " + a.clip?.name : null, a.oneShot != null ? "last one-shot " + a.oneShot.name : null }.Where(s => s != null)),
        Animator animator when animator.state != null => "animator " + animator.state,
        _ => null,
    };
}
