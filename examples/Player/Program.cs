/*
 * Runs the game headlessly as a text console. Start clears every object, registers the scene
 * builders, asks for Splash and runs one frame, whose end performs that load. Each input line then
 * goes to Execute, which dispatches on its first word, acts on the active scene objects and
 * usually runs one more frame so the effects are processed. Reading stops at end of input or once
 * Application.Quit has set quitRequested.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scenes, runs the frames and takes the player's input, one line
/// at a time, from standard input.
/// </summary>
public static class Player
{
    private const float FrameTime = 1f / 60;

    public static void Main()
    {
        Start();
        string line;
        // The quit flag is tested before reading, so a quit raised during the last frame ends the
        // loop without consuming another line.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Execute(line));
        }
    }

    public static void Start()
    {
        // Clearing objects and the flag lets Start be called again to begin from an empty world
        // with no coroutines or pending load.
        Engine.Reset();
        Application.quitRequested = false;
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        // LoadScene only records the request; this frame's end builds Splash and runs Awake and
        // OnEnable, and its scripts' Start follows next frame.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one input line, then one frame; returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        // At most two parts, the command word and the rest kept whole, so "type hello world" types
        // "hello world"; an empty line gives the word "".
        var parts = line.Trim().Split(new[] { ' ' }, 2);
        var rest = parts.Length > 1 ? parts[1] : string.Empty;
        var args = rest.Split(' ');
        try
        {
            switch (parts[0])
            {
                case "":
                    return string.Empty;
                case "click":
                    Named<Button>(rest).onClick.Invoke();
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture));
                    break;
                case "type":
                    UnityEngine.Object.FindObjectOfType<InputField>().text = rest;
                    break;
                case "select":
                    Named<Dropdown>(args[0]).value = int.Parse(args[1]);
                    break;
                case "wait":
                    // Frames are the seconds divided by FrameTime, rounded, so "wait 0.5" runs 30
                    // frames; a quit stops it early and no extra frame follows.
                    for (var frame = 0; frame < Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime) && !Application.quitRequested; frame++)
                    {
                        Engine.Frame(FrameTime);
                    }
                    return string.Empty;
                case "show":
                    // show, check and unknown input return before the frame, so they never advance
                    // time.
                    return Show();
                case "do":
                    TemporaryStaticGameActions.Do(rest);
                    break;
                case "check":
                    return TemporaryStaticGameActions.Check(rest) + "\n";
                default:
                    return "unknown input: " + line + "\n";
            }
            // Each command that acts gets exactly one frame, in which listeners, key presses and
            // new scripts take effect.
            Engine.Frame(FrameTime);
            return string.Empty;
        }
        catch (Exception e)
        {
            // Parse failures, missing objects and exceptions from the frame all become one error
            // line instead of ending the program.
            return "error: " + e.Message + "\n";
        }
    }

    private static T Named<T>(string name) where T : Component
    {
        // Only active objects are searched; a missing name throws so Execute reports it as an
        // error.
        var found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
        if (found == null)
        {
            throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
        }
        return found;
    }

    private static string At(Component component)
    {
        return "at (" + component.transform.position.x + ", " + component.transform.position.y + ")";
    }

    private static string Show()
    {
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            screen.AppendLine("text " + text.name + ": " + (text.text ?? string.Empty).Replace("\n", "\n    "));
        }
        foreach (var image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            screen.AppendLine("image " + image.name + " " + At(image) + " alpha " + image.color.a.ToString("0.00"));
        }
        foreach (var dropdown in UnityEngine.Object.FindObjectsOfType<Dropdown>())
        {
            screen.AppendLine("dropdown " + dropdown.name + ": " + string.Join(", ", dropdown.options.Select(o => o.text)) + " [" + dropdown.options[dropdown.value].text + "]");
        }
        foreach (var cursor in UnityEngine.Object.FindObjectsOfType<CursorScript>())
        {
            screen.AppendLine("cursor " + At(cursor));
        }
        foreach (var drawn in GUI.drawn)
        {
            screen.AppendLine("gui " + drawn);
        }
        foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
        {
            screen.AppendLine("sound " + source.clip.name);
        }
        foreach (var animator in UnityEngine.Object.FindObjectsOfType<Animator>())
        {
            screen.AppendLine("animator " + animator.name + " " + string.Join(" ", animator.integers.Select(p => p.Key + "=" + p.Value))
                + " triggers " + string.Join(" ", animator.triggers));
        }
        return screen.ToString();
    }
}
