// The start: plays the engine's part. Starts the scores API stand-in, registers the scenes, loads "Intro",
// then runs one frame after each typed command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // Invariant culture for every thread, so the F2 and F1 numbers that show prints, and any
        // text the game formats, use a dot as decimal separator on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // --video takes the next argument as the video path, made absolute against the current
        // directory. If the flag is missing or is the last argument, placeholder.mp4 beside the
        // executable is used.
        int video = Array.IndexOf(args, "--video");
        string videoPath = video >= 0 && video + 1 < args.Length ? Path.GetFullPath(args[video + 1])
            : Path.Combine(AppContext.BaseDirectory, "placeholder.mp4");

        var api = new ScoresApi.ScoresServer();
        string baseUrl = api.Start();
        Scenes.Register(baseUrl + "/sendScore", baseUrl + "/getScores", videoPath);
        bool quit = false;
        // A quit raised inside the game only sets this flag. The loop tests it before reading the
        // next line, so the command that caused it still finishes its frames.
        Application.quitting += () => quit = true;

        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
        // Engine.Frame begins with SceneManager.LoadPending, then runs Start, FixedUpdate and
        // Update, so Intro is up before the first command is read.
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Run(line.Trim());
        }
        api.Stop();
        return 0;
    }

    /// <summary>Frames at the engine's pace, 0.02 s each, so that web replies arrive as they would in play.</summary>
    static void Frames(int count)
    {
        // Each Frame advances game time by a fixed 0.02 s, whatever the wall clock does. The 20 ms
        // sleep gives the server thread matching real time, so a web request started in one frame
        // can complete a few frames later.
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            System.Threading.Thread.Sleep(20);
        }
    }

    /// <summary>One typed command, then its frames.</summary>
    public static void Run(string line)
    {
        // At most three words, so the third keeps its inner spaces: 'type NomJoueur Le Roi' sets
        // the text to 'Le Roi'.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // A missing or unparsable word reads as 0. The frame counts below then fall back to 1
        // through Math.Max, so 'wait' alone runs one frame.
        float Number(int i) => words.Length > i && float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
        switch (command)
        {
            case "click":
                // GameObject.Find only sees objects active in the hierarchy, so a button under a
                // hidden panel is reported as missing. A frame still runs either way.
                Button button = words.Length > 1 ? GameObject.Find(words[1])?.GetComponent<Button>() : null;
                if (button == null) Console.WriteLine("no active button " + (words.Length > 1 ? words[1] : ""));
                else button.onClick.Invoke();
                Frames(1);
                break;
            case "type":
                TMP_InputField field = words.Length > 1 ? GameObject.Find(words[1])?.GetComponent<TMP_InputField>() : null;
                if (field == null) Console.WriteLine("no active input field " + (words.Length > 1 ? words[1] : ""));
                else field.text = words.Length > 2 ? words[2] : "";
                Frames(1);
                break;
            case "axis":
                // The axis holds VALUE for every frame of the command and is reset afterwards:
                // 'axis 1 50' pushes right for 50 frames, which is 1 s of game time.
                Input.SetAxis("Horizontal", Number(1));
                Frames(Math.Max(1, (int)Number(2)));
                Input.SetAxis("Horizontal", 0);
                break;
            case "stick":
                Joystick stick = UnityEngine.Object.FindFirstObjectByType<Joystick>();
                if (stick == null) { Console.WriteLine("no active joystick"); Frames(1); break; }
                // The joystick divides the offset by handleRange and clamps it to -1..1. With the
                // default range, 'stick 0.5 10' reads as Horizontal 0.5 for ten frames, then the
                // handle is released.
                stick.OnDrag(new Vector2(Number(1), 0));
                Frames(Math.Max(1, (int)Number(2)));
                stick.OnPointerUp();
                break;
            case "jump":
                Input.PressKey("space");
                Frames(1);
                break;
            case "wait":
                Frames(Math.Max(1, (int)Number(1)));
                break;
            case "show":
                // show runs no frame. It prints the active part of every root, including roots
                // kept across loads.
                Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                foreach (GameObject root in Engine.RootObjects()) Show(root, "  ");
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click NAME, type NAME TEXT, axis VALUE FRAMES, stick X FRAMES, jump, wait FRAMES, show, quit");
                break;
        }
    }

    static void Show(GameObject g, string indent)
    {
        if (!g.activeInHierarchy) return;
        Vector3 p = g.transform.position;
        string line = $"{indent}{g.name} ({p.x:F2}, {p.y:F2})";
        float angle = g.transform.eulerAngles.z;
        // eulerAngles come back within 0..360, so a small clockwise tilt of -2 degrees prints as
        // angle 358.0. Only angles within 0.005 of zero are left out.
        if (Math.Abs(angle) > 0.005f) line += $" angle {angle:F1}";
        if (g.GetComponent<Text>() is Text t) line += $" \"{t.text}\"";
        if (g.GetComponent<TMP_Text>() is TMP_Text tt) line += $" \"{tt.text}\"";
        if (g.GetComponent<TMP_InputField>() is TMP_InputField f) line += $" [{f.text}]";
        if (g.GetComponent<RawImage>() is RawImage image && image.texture != null)
            line += $" texture {image.texture.width}x{image.texture.height} ratio {g.GetComponent<AspectRatioFitter>()?.aspectRatio:F2}";
        if (g.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) line += $" playing {audio.clip.name}";
        Console.WriteLine(line);
        foreach (Transform child in g.transform) Show(child.gameObject, indent + "  ");
    }
}
