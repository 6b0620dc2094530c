using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: registers the scene builders, loads the first scene and runs the engine's loop on
/// commands read from standard input (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        // The feedback web service's stand-in, in-process: on a free port that the code's URLs are
        // then sent to, or, with WWW_HOSTS set, where that sends them.
        string feedback;
        if (Environment.GetEnvironmentVariable("WWW_HOSTS") == null) WWW.HostMap["*"] = FeedbackService.Start("127.0.0.1:0") ?? WWW.HostMap["*"];
        else if (WWW.HostMap.TryGetValue("*", out feedback)) FeedbackService.Start(feedback);
        Engine.StartScene(args.Length > 0 ? args[0] : Scenes.First);
        Engine.Frame();
        Console.WriteLine("scene " + Application.loadedLevelName + "; commands: load SCENE, tap NAME, swipe left|right|up|down, wait SECONDS, gui button N|text N TEXT, show, prefs, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Run(line) || Engine.QuitRequested) break;
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "load": Load(arg); break;
            case "tap": Console.WriteLine(Tap(arg) ? "tapped " + arg : "nothing to tap named " + arg); break;
            case "swipe": Swipe(arg); break;
            case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "show": Console.Write(Show()); break;
            case "gui": Gui(arg); break;
            case "prefs": foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + kv.Value); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
        return true;
    }

    /// <summary>Loads a scene at the end of this frame and runs the next, so its objects have started.</summary>
    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Frame();
    }

    static Camera InputCamera()
    {
        var input = UnityEngine.Object.FindObjectsOfType<TalvemexInputManager>().FirstOrDefault();
        return input == null ? Camera.main : input.GetComponent<Camera>();
    }

    /// <summary>
    /// Touches the active object of that name where the input camera sees it, so the engine's
    /// raycast delivers the touch; false when no such object or camera is there.
    /// </summary>
    public static bool Tap(string name)
    {
        var target = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name && o.GetComponent<Touchable>() != null);
        var camera = InputCamera();
        if (target == null || camera == null) return false;
        Vector2 at = camera.WorldToScreenPoint(target.transform.position);
        Input.Feed(new Touch(0, at, TouchPhase.Began));
        Engine.Frame();
        Input.Feed(new Touch(0, at, TouchPhase.Ended));
        Engine.Frame();
        return true;
    }

    /// <summary>A finger-0 swipe across a fifth of the screen.</summary>
    public static void Swipe(string direction)
    {
        Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 by = direction == "left" ? -Vector2.right : direction == "right" ? Vector2.right : direction == "up" ? Vector2.up : -Vector2.up;
        Input.Feed(new Touch(0, from, TouchPhase.Began));
        Engine.Frame();
        Input.Feed(new Touch(0, from + by * (Screen.height / 5), TouchPhase.Moved));
        Engine.Frame();
        Input.Feed(new Touch(0, from + by * (Screen.height / 5), TouchPhase.Ended));
        Engine.Frame();
    }

    /// <summary>
    /// "button N": the N-th GUI.Button (from 0) of the next OnGUI pass answers pressed; "text N TEXT":
    /// the N-th GUI.TextField of that pass answers TEXT. Then runs that frame.
    /// </summary>
    public static void Gui(string arg)
    {
        string[] words = arg.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) { Console.WriteLine("gui button N | gui text N TEXT"); return; }
        if (words[0] == "button") GUI.PressButton(int.Parse(words[1]));
        else GUI.SetText(int.Parse(words[1]), words.Length > 2 ? words[2] : "");
        Engine.Frame();
    }

    /// <summary>
    /// Each active object with a TextMesh, and its text; in a level also the run as a player sees
    /// it: score, speed, lane, damage, nitro, gas, and the traffic and chests on the road.
    /// </summary>
    public static string Show()
    {
        var text = "scene " + Application.loadedLevelName + "\n";
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMesh>() != null))
            text += "  " + o.name + ": " + o.GetComponent<TextMesh>().text + "\n";
        var run = PlayerManager.instance;
        if (run != null && run.player != null)
            text += string.Format(CultureInfo.InvariantCulture, "  run: score {0}, speed {1:0.0}, lane {2}, damage {3:0.00}, nitro {4:0.0}, gas {5:0.000}, traffic {6}, chests {7}\n",
                PlayerManager.Score.value, run.Speed, run.carMovement == null ? -1 : run.carMovement.track, run.damage, run.Nitro.getNitro(), GameSettings.gas,
                UnityEngine.Object.FindObjectsOfType<MoveItForward>().Length, UnityEngine.Object.FindObjectsOfType<ChestBehaviour>().Length);
        return text;
    }
}
