// The start: registers the build list and the prefabs with the engine stand-in, loads scene 0 and
// runs the frame loop on typed commands (one a line on standard input; a piped file works the same).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Static and never cleared, so a later Start still runs Engine.Reset but skips registering the
    /// scenes and prefabs again.
    /// </summary>
    static bool registered;

    /// <summary>The build list: 0 MainMenu, 1-50 Level1..Level50, 51 LevelEditorMenu, 52 LevelEditor.</summary>
    public static void Register()
    {
        if (registered) return;
        registered = true;
        MainMenuScene.RegisterPrefabs();
        LevelScene.RegisterPrefabs();
        EditorScenes.RegisterPrefabs();
        Engine.RegisterScene("MainMenu", MainMenuScene.Scene);
        for (int i = 1; i <= MiniGolfConstants.TOTAL_LEVELS; i++)
        {
            // Copies the loop variable so each scene lambda keeps its own number; with the shared
            // i, every level would build with 51.
            int level = i;
            Engine.RegisterScene("Level" + level, () => LevelScene.Scene(level));
        }
        Engine.RegisterScene("LevelEditorMenu", EditorScenes.BuildMenu);
        Engine.RegisterScene("LevelEditor", EditorScenes.BuildEditor);
    }

    /// <summary>A new start of the game: everything from the last run is gone but the saved PlayerPrefs.</summary>
    public static void Start()
    {
        Engine.Reset();
        Register();
        Engine.LoadNow(0);
        // One frame runs at once, so scene 0 gets its first frame before any command is read.
        Engine.Frame();
    }

    public static void Frames(int n)
    {
        // Ends early once quit is requested, so a long wait stops with the game.
        for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// Converts seconds to frames at the target rate, rounded, never below one: at 60 fps, 0.5 s
    /// gives 30 frames and 0.001 s gives 1.
    /// </summary>
    static int Seconds(float s) => Math.Max(1, (int)Math.Round(s * Application.targetFrameRate));

    /// <summary>Runs one command; false once the game has ended.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped, so extra spaces between words don't matter; a blank line or
        // one starting with # runs no frame.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return !Engine.quitRequested;
        // Everything after the command word, inner spaces kept, so names with spaces still match.
        string rest = line.Trim().Substring(w[0].Length).Trim();
        // Invariant culture, so "0.5" parses the same under any system locale; a missing or
        // malformed number throws out of Run.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        // Each command advances one frame unless it sets its own count.
        int frames = 1;
        switch (w[0])
        {
            case "screen": Console.Write(Screen()); break;
            case "click":
                // A typed \n becomes a real newline, so labels drawn on two lines can be named.
                if (!GUI.Click(rest.Replace("\\n", "\n"))) Console.WriteLine("no button " + rest);
                break;
            case "press":
                Button b = Find<Button>(rest);
                if (b == null) Console.WriteLine("no button " + rest);
                else if (!b.Press()) Console.WriteLine("button " + rest + " is not interactable");
                break;
            case "slide":
                // The name is every word between the command and the last, which is the value:
                // "slide Music Volume 0.5" looks for "Music Volume" and sets 0.5.
                Slider s = Find<Slider>(string.Join(" ", w.Skip(1).Take(w.Length - 2)));
                if (s == null) Console.WriteLine("no slider " + rest);
                else s.value = F(w.Length - 1);
                break;
            case "key":
                if (Enum.TryParse(rest, true, out KeyCode k)) Input.PressKey(k);
                else Console.WriteLine("no key " + rest);
                break;
            case "touch":
                Input.AddTouch(new Vector2(F(1), F(2)), F(3));
                // The third number goes to AddTouch and also sets how long to run, e.g. 2 at 30
                // fps runs 60 frames.
                frames = Seconds(F(3));
                break;
            case "wait": frames = Seconds(F(1)); break;
            // Returns at once, so no frame runs after quit.
            case "quit": Engine.quitRequested = true; return false;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
        // The frame count is set by the command: the default of one, or the count that touch or
        // wait chose.
        Frames(frames);
        return !Engine.quitRequested;
    }

    static T Find<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);

    /// <summary>The scene, what OnGUI drew last frame, and the active uGUI texts, buttons and sliders.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        string last = null;
        foreach (GUIEntry e in GUI.lastFrame)
        {
            string s = "  gui " + e;
            // An entry equal to the one just before it is printed once; the same entry further
            // apart is printed again.
            if (s != last) sb.Append(s).Append('\n');
            last = s;
        }
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            // Newlines in a text are escaped, so each text stays on one output line; disabled
            // texts and images without a sprite are left out.
            if (c is Text t && t.enabled) sb.Append($"  text {t.name}: \"{t.text.Replace("\n", "\\n")}\"\n");
            else if (c is Button b) sb.Append("  button " + b.name + (b.IsInteractable() ? "" : " (not interactable)") + "\n");
            else if (c is Slider sl) sb.Append($"  slider {sl.name} = {sl.value.ToString(CultureInfo.InvariantCulture)}\n");
            else if (c is Image im && im.sprite != null) sb.Append($"  image {im.name}: {im.sprite.name}\n");
        }
        return sb.ToString();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // FRAME_RATE sets the rate, a --fps value overrides it, and with neither the default
        // stays; a non-number throws before the game starts.
        string fps = Environment.GetEnvironmentVariable("FRAME_RATE");
        int i = Array.IndexOf(args, "--fps");
        if (i >= 0 && i + 1 < args.Length) fps = args[i + 1];
        if (!string.IsNullOrEmpty(fps)) Application.targetFrameRate = int.Parse(fps);
        Player.Start();
        string line;
        // Reads until input ends or Run reports that the game has ended.
        while ((line = Console.ReadLine()) != null && Player.Run(line)) { }
    }
}
