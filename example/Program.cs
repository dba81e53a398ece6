/*
 * The console example: does the engine's part for the scripts in src/. It starts at the first
 * scene of the build list (or at the scene named as its first argument, on a screen of the size
 * WIDTHxHEIGHT given as its second, 1280x800 if none), keeps PlayerPrefs in playerprefs.txt in the
 * folder it runs from, and plays by commands typed on standard input, one a line:
 *   tap NAME          press and release over the named object
 *   drag NAME X Z     press over NAME, move to the world point X Z over several frames, release
 *   key K             press and release a key (A, B, P, T)
 *   wait SECONDS      let that much game time pass
 *   pause / resume    send the app to the background and bring it back
 *   show NAME         print that object's state
 *   quit
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main(string[] args)
    {
        SceneManager.sceneLoaded += scene => Console.WriteLine("scene " + scene.name);
        Host.KeepPlayerPrefsIn("playerprefs.txt");
        Scenes.Open(args.Length > 0 ? args[0] : Scenes.BuildList[0]);
        var size = args.Length > 1 ? args[1].Split('x') : new string[0];
        if (size.Length == 2 && int.TryParse(size[0], out var width) && int.TryParse(size[1], out var height))
            Host.SetScreen(width, height);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            if (!Run(words))
                Console.WriteLine("unknown command or name: " + line.Trim());
        }
    }

    static bool Run(string[] words)
    {
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap" when words.Length == 2:
                return Play.Tap(name);
            case "drag" when words.Length == 4 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                                             && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var z):
                return Play.Drag(name, x, z);
            case "key" when Enum.TryParse<KeyCode>(name, true, out var key):
                Play.Key(key);
                return true;
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Host.Run(seconds);
                return true;
            case "pause":
            case "resume":
                Host.ApplicationPause(words[0] == "pause");
                Host.Frame();
                return true;
            case "show" when GameObject.Find(name) is GameObject o:
                var renderer = o.GetComponent<Renderer>();
                var text = o.GetComponent<TextMesh>();
                Console.WriteLine($"{o.name}: active {o.activeSelf}, position {o.transform.position}, scale {o.transform.localScale}"
                    + (text ? $", text \"{text.text}\"" : "")
                    + (renderer ? $", renderer {(renderer.enabled ? "on" : "off")}, colour {renderer.material.color}, texture {renderer.material.mainTexture?.name ?? "none"}" : ""));
                return true;
        }
        return false;
    }
}

/// <summary>What a player does with the one pointer and the keys, a frame at a time.</summary>
public static class Play
{
    public static Vector3 ScreenPoint(float x, float z) => Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));

    public static bool Tap(string name)
    {
        var o = GameObject.Find(name);
        if (!o)
            return false;
        Tap(o.transform.position.x, o.transform.position.z);
        return true;
    }

    public static void Tap(float x, float z)
    {
        Host.PointerDown(ScreenPoint(x, z));
        Host.Frame();
        Host.PointerUp();
        Host.Frame();
        Host.Frame();
    }

    /// <summary>Presses over the object, moves to the world point in twenty frames, then lets go.</summary>
    public static bool Drag(string name, float x, float z)
    {
        var o = GameObject.Find(name);
        if (!o)
            return false;
        Vector3 from = ScreenPoint(o.transform.position.x, o.transform.position.z), to = ScreenPoint(x, z);
        Host.PointerDown(from);
        Host.Frame();
        for (int i = 1; i <= 20; i++)
        {
            Host.PointerMove(from + (to - from) * (i / 20f));
            Host.Frame();
        }
        Host.Frame();
        Host.PointerUp();
        Host.Frame();
        Host.Frame();
        return true;
    }

    public static void Key(KeyCode key)
    {
        Host.KeyDown(key);
        Host.Frame();
        Host.KeyUp(key);
        Host.Frame();
    }
}
