// The start: does Unity's part and no more. It creates the scene's root object carrying
// GameMaster, steps the player loop on simulated time, and reads a player's commands from
// standard input, one a line:
//   tap <object> <method> [argument]  send a message to an object (a name or a path a/b/c),
//                                     as a tap on a button does
//   key <KeyCode>                     press a key (Escape is the phone's back button)
//   wait <seconds>                    let the game run (a long wait takes longer frames)
//   pointer <x> <y>                   put a finger (touch 0) at that screen point
//   show <object>                     print the labels under an object
//   quit
// Settings: STUDIO_SERVER_FOLDER serves that folder as the studio's servers on this machine;
// the engine's own settings are listed in stubs/UnityEngine/Services.cs.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    static int Main()
    {
        Console.WriteLine(Start() ? "> ready" : "> not ready");
        string line;
        while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
            if (!Execute(line, Console.Out)) break;
        // The end of the input ends the game too.
        if (!EngineLoop.quitRequested) EngineLoop.Quit();
        return 0;
    }

    public static bool Ready => GameMaster.instance != null && GameMaster.instance.isReady;

    // Starts the game as the scene would: the root object with GameMaster, then frames until it
    // is ready (at most 20 simulated seconds).
    public static bool Start()
    {
        var studio = Environment.GetEnvironmentVariable("STUDIO_SERVER_FOLDER");
        if (!string.IsNullOrEmpty(studio) && !StudioServer.IsRunning)
        {
            StudioServer.Start(studio);
            var here = "127.0.0.1:" + StudioServer.Port;
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP",
                "cdn.studio.example=" + here + ",cross.studio.example=" + here + ",reward.studio.example=" + here);
        }
        var root = new GameObject("GameMaster");
        root.AddComponent<GameMaster>();
        for (int i = 0; i < 600 && !Ready; i++) EngineLoop.Step();
        return Ready;
    }

    // Runs one command line; false when the player quits.
    public static bool Execute(string line, TextWriter output)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        output.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "tap" when words.Length >= 3:
                var target = FindObject(words[1]);
                if (target == null) { output.WriteLine("> no active object " + words[1]); break; }
                var rest = words[2].Split(' ', 2);
                target.SendMessage(rest[0], rest.Length > 1 ? rest[1] : null, SendMessageOptions.RequireReceiver);
                EngineLoop.Step();
                break;
            case "key" when words.Length >= 2 && Enum.TryParse(words[1], true, out KeyCode key):
                Input.PressKey(key);
                EngineLoop.Step();
                break;
            case "wait" when words.Length >= 2:
                // At most 3000 frames: a long wait (a day) takes longer frames.
                float seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                EngineLoop.Run(seconds, Math.Max(EngineLoop.DefaultFrameTime, seconds / 3000f));
                break;
            case "pointer" when words.Length >= 3:
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
                UICamera.currentTouchID = 0;
                break;
            case "show" when words.Length >= 2:
                var shown = FindObject(words[1]);
                if (shown == null) { output.WriteLine("> no active object " + words[1]); break; }
                foreach (var label in shown.GetComponentsInChildren<UILabel>())
                    output.WriteLine("  " + PathOf(label.transform, shown.transform) + ": " + label.text);
                break;
            case "quit":
                EngineLoop.Quit();
                return false;
            default:
                output.WriteLine("> unknown command");
                break;
        }
        return true;
    }

    // An active object by name or path; a path's first part is found anywhere, the rest under it.
    static GameObject FindObject(string name)
    {
        var go = GameObject.Find(name);
        if (go != null || !name.Contains('/')) return go;
        var parts = name.Split('/');
        var top = GameObject.Find(parts[0]);
        var t = top == null ? null : top.transform.Find(string.Join("/", parts.Skip(1)));
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static string PathOf(Transform t, Transform top)
    {
        var path = t.name;
        for (var p = t.parent; t != top && p != null && p != top; p = p.parent) path = p.name + "/" + path;
        return path;
    }
}
