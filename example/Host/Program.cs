// The start: does Unity's part and no more. It creates the scene's root object carrying
// GameMaster, steps the player loop on simulated time, and reads a player's commands from
// standard input, one a line:
//   tap <object> <method> [argument]  send a message to an object (a name or a path a/b/c),
//                                     as a tap on a button does
//   key <KeyCode>                     press a key (Escape is the phone's back button)
//   wait <seconds>                    let the game run
//   show <object>                     print the labels under an object
//   quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        // The studio's servers: a folder served on this machine, the code's host names mapped to it.
        var studio = Environment.GetEnvironmentVariable("STUDIO_SERVER_FOLDER");
        if (!string.IsNullOrEmpty(studio))
        {
            StudioServer.Start(studio);
            var here = "127.0.0.1:" + StudioServer.Port;
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP",
                "cdn.studio.example=" + here + ",cross.studio.example=" + here + ",reward.studio.example=" + here);
        }

        var root = new GameObject("GameMaster");
        root.AddComponent<GameMaster>();
        for (int i = 0; i < 600 && !Ready(); i++) EngineLoop.Step();
        Console.WriteLine(Ready() ? "> ready" : "> not ready");

        string line;
        while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "tap" when words.Length >= 3:
                    var target = FindObject(words[1]);
                    if (target == null) { Console.WriteLine("> no active object " + words[1]); break; }
                    var rest = words[2].Split(' ', 2);
                    target.SendMessage(rest[0], rest.Length > 1 ? rest[1] : null, SendMessageOptions.RequireReceiver);
                    EngineLoop.Step();
                    break;
                case "key" when words.Length >= 2 && Enum.TryParse(words[1], true, out KeyCode key):
                    Input.PressKey(key);
                    EngineLoop.Step();
                    break;
                case "wait" when words.Length >= 2:
                    EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show" when words.Length >= 2:
                    var shown = FindObject(words[1]);
                    if (shown == null) { Console.WriteLine("> no active object " + words[1]); break; }
                    foreach (var label in shown.GetComponentsInChildren<UILabel>())
                        Console.WriteLine("  " + Path(label.transform, shown.transform) + ": " + label.text);
                    break;
                case "quit":
                    return 0;
                default:
                    Console.WriteLine("> unknown command");
                    break;
            }
        }
        return 0;
    }

    static bool Ready() => GameMaster.instance != null && GameMaster.instance.isReady;

    // An active object by name or path; the last part of a path is searched under the first.
    static GameObject FindObject(string name)
    {
        var go = GameObject.Find(name);
        if (go != null || !name.Contains('/')) return go;
        var parts = name.Split('/');
        var top = GameObject.Find(parts[0]);
        var t = top == null ? null : top.transform.Find(string.Join("/", parts.Skip(1)));
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static string Path(Transform t, Transform top)
    {
        var path = t.name;
        for (var p = t.parent; p != null && p != top; p = p.parent) path = p.name + "/" + path;
        return path;
    }
}
