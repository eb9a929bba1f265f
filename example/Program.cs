// The start: does the host's part of Unity. It registers the scenes in build order, loads scene 0,
// runs the frame loop and takes a user's taps and waits from standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Scenes are registered before scene 0 is loaded, and one Step is taken so the loaded
        // scene runs once before the first command.
        RegisterScenes();
        EngineHost.LoadScene(0);
        EngineHost.Step();
        string line;
        // QuitRequested is checked before each read, so a quit raised by a command ends the loop
        // before another line is read; end of input also ends it.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
    }

    /// <summary>The scenes in build order, as the scripts name them.</summary>
    public static void RegisterScenes()
    {
        // The registration order gives the indexes: game 0, loading 1, CaptureTheLand 2, Duel 3.
        EngineHost.RegisterScene("game", MenuScene.Build);
        EngineHost.RegisterScene("loading", LoadingScene.Build);
        EngineHost.RegisterScene("CaptureTheLand", BattleScenes.BuildCapture);
        EngineHost.RegisterScene("Duel", BattleScenes.BuildDuel);
    }
}

/// <summary>What a user does, one command a line; see the README.</summary>
public static class Commands
{
    /// <summary>
    /// All host output goes through Out, so it can be replaced to capture the text instead of
    /// writing it to the console.
    /// </summary>
    public static Action<string> Out = Console.WriteLine;

    /// <summary>
    /// The number of frames a gesture lasts: a drag steps 10 moving frames plus one release frame,
    /// a pinch 11 plus one.
    /// </summary>
    private const int HeldFrames = 10;

    public static void Execute(string line)
    {
        line = line.Trim();
        // Lines are trimmed first, so blank lines and lines starting with # are skipped.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        // There are at most four words, and the fourth keeps the rest of the line: in "tap Name
        // SetText hello world" the argument is "hello world".
        string[] words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing word throws IndexOutOfRangeException, a bad number FormatException and an
            // unknown path ArgumentException from Find; these three are caught below and printed,
            // and other exception types are not caught here.
            switch (words[0])
            {
                case "tap":
                    Tap(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                    break;
                case "type":
                    // The text is whatever follows the first occurrence of the path in the line,
                    // trimmed at both ends, and it goes to the first Text on the object or its
                    // active children.
                    Find(words[1]).GetComponentInChildren<Text>().text = line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim();
                    EngineHost.Step();
                    break;
                case "wait":
                    EngineHost.Run(Number(words[1]));
                    break;
                case "axis":
                    // axis and press go to CnInputManager by name, then one frame is stepped.
                    CnInputManager.SetAxis(words[1], Number(words[2]));
                    EngineHost.Step();
                    break;
                case "press":
                    CnInputManager.PressButton(words[1]);
                    EngineHost.Step();
                    break;
                case "click":
                    Click(Find(words[1]));
                    break;
                case "drag":
                    Drag(Number(words[1]), Number(words[2]));
                    break;
                case "pinch":
                    Pinch(Number(words[1]));
                    break;
                case "show":
                    // With no path, show prints every active root object; with a path, it prints
                    // only that subtree.
                    Show(words.Length > 1 ? Find(words[1]).transform : null);
                    break;
                default:
                    Out("[host] unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Out("[host] " + e.Message);
        }
    }

    private static float Number(string text)
    {
        // Invariant culture, so "0.5" parses with a dot whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static GameObject Find(string path)
    {
        // GameObject.Find returns only active objects, so children of a hidden panel cannot be
        // targeted; a null result becomes an ArgumentException, which Execute prints.
        GameObject found = GameObject.Find(path);
        if (found == null)
        {
            throw new ArgumentException("nothing active at " + path);
        }
        return found;
    }

    /// <summary>
    /// Presses a control: its button or slider sends each of METHOD (comma-separated, as the
    /// control's listeners) with ARG to the receiver it was wired to: the nearest object upwards
    /// of the control, or of its Relay's target, that has the method.
    /// </summary>
    private static void Tap(GameObject target, string methods, string arg)
    {
        Button button = target.GetComponent<Button>();
        // A disabled button stops the whole tap before any method is sent; other controls are not
        // checked.
        if (button != null && !button.interactable)
        {
            Out("[host] " + target.name + " is not interactable");
            return;
        }
        // Each comma-separated method is resolved on its own: one with no receiver is reported and
        // the rest still run, and a single frame is stepped after all of them.
        foreach (string method in methods.Split(','))
        {
            MethodInfo receiver = null;
            Relay relay = target.GetComponent<Relay>();
            // The search starts at the Relay's target when the control has one, otherwise at the
            // control, and climbs parents until a MonoBehaviour there has a method of that name
            // taking one parameter when an argument was given, or none otherwise.
            Transform node = relay != null ? relay.Target.transform : target.transform;
            while (node != null && (receiver = Receiver(node, method, arg == null ? 0 : 1)) == null)
            {
                node = node.parent;
            }
            if (receiver == null)
            {
                Out("[host] no receiver for " + method + " at " + target.name);
                continue;
            }
            if (arg == null)
            {
                // The message goes to the node where the method was found, so every component on
                // that node with a matching method receives it, not only the one Receiver matched.
                node.gameObject.SendMessage(method);
                continue;
            }
            // The argument is converted to the found method's first parameter type: "0.5" becomes
            // 0.5f for a float parameter, "3" becomes 3 for an int.
            object value = Convert.ChangeType(arg, receiver.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
            Slider slider = target.GetComponent<Slider>();
            // For a slider with a float parameter, the value is set on the Slider and read back,
            // so the listener receives what the Slider kept rather than the raw argument.
            if (slider != null && value is float)
            {
                slider.value = (float)value;
                value = slider.value;
            }
            node.gameObject.SendMessage(method, value);
        }
        EngineHost.Step();
    }

    private static MethodInfo Receiver(Transform node, string method, int parameters)
    {
        // Matches by name and parameter count only, not by parameter type, across the public and
        // non-public instance methods of each component's type.
        return node.GetComponents<MonoBehaviour>()
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == parameters);
    }

    private static void Click(GameObject target)
    {
        // Needs a camera tagged MainCamera. The mouse is placed at the target's screen point, held
        // with Mouse0 pressed for one frame, then released for a second frame.
        Input.SetMousePosition(Camera.main.WorldToScreenPoint(target.transform.position));
        Input.SetMouseButton(0, true);
        Input.PressKey(KeyCode.Mouse0);
        EngineHost.Step();
        Input.SetMouseButton(0, false);
        EngineHost.Step();
    }

    private static void Drag(float dx, float dy)
    {
        for (int i = 0; i < HeldFrames; i++)
        {
            // One finger moves from the screen centre (960,540) in ten equal steps: "drag 100 0"
            // gives x = 960, 970 … 1050, with a deltaPosition of 10 in each frame; an empty touch
            // list then ends the drag.
            Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(960 + dx * i / HeldFrames, 540 + dy * i / HeldFrames), deltaPosition = new Vector2(dx / HeldFrames, dy / HeldFrames) });
            EngineHost.Step();
        }
        Input.SetTouches();
        EngineHost.Step();
    }

    private static void Pinch(float delta)
    {
        for (int i = 0; i <= HeldFrames; i++)
        {
            // Two fingers on the centre line start 200 apart, and the gap changes by delta in each
            // frame but never drops below 10: "pinch 20" goes from 200 to 400 over eleven frames,
            // while "pinch -30" reaches the floor of 10.
            float half = Math.Max(10, 200 + delta * i) / 2;
            Input.SetTouches(
                new Touch { fingerId = 0, phase = TouchPhase.Moved, position = new Vector2(960 - half, 540) },
                new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(960 + half, 540) });
            EngineHost.Step();
        }
        Input.SetTouches();
        EngineHost.Step();
    }

    /// <summary>Prints what the screen shows: active objects with their texts, values and states.</summary>
    private static void Show(Transform root)
    {
        if (root != null)
        {
            Show(root, 0);
            return;
        }
        // The active roots are snapshotted with ToList before printing.
        foreach (GameObject go in EngineHost.AllObjects().Where(o => o.transform.parent == null && o.activeSelf).ToList())
        {
            Show(go.transform, 0);
        }
    }

    private static void Show(Transform node, int depth)
    {
        // An inactive object hides its whole subtree; checking activeSelf is enough because the
        // walk starts from active roots or from an object Find returned as active.
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        // Each line is the name indented two spaces per depth, followed by whichever the object
        // has of text, slider value (two decimals), sprite, button state and unit HP (no
        // decimals).
        string line = new string(' ', depth * 2) + node.name;
        Text text = node.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        Slider slider = node.GetComponent<Slider>();
        if (slider != null) line += " value=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
        Image image = node.GetComponent<Image>();
        if (image != null) line += " sprite=" + (image.sprite == null ? "none" : image.sprite.name);
        Button button = node.GetComponent<Button>();
        if (button != null) line += button.interactable ? " [button]" : " [button, disabled]";
        Unit unit = node.GetComponent<Unit>();
        if (unit != null) line += " HP=" + unit.HP.ToString("0", CultureInfo.InvariantCulture);
        Out(line);
        for (int i = 0; i < node.childCount; i++)
        {
            Show(node.GetChild(i), depth + 1);
        }
    }
}
