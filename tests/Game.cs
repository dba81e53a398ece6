using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Starts the game afresh at a scene that the example builds, and reads what it shows.</summary>
static class Game
{
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        GlobalGameStateManager.lastSaveTime = 0;
        WinLevelPlane.canAnimateWinScreen = false;
        BombScript.canExploade = false;
        GameOverText.canAnimateLoseScreen = false;
        Scenes.Open(scene);
    }

    /// <summary>Passes through the main menu, which sets the game's gravity, as the player does.</summary>
    public static void StartLevel(int level)
    {
        Start("MainMenu");
        Host.Frame();
        Load("level_" + level);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
        Host.Frame();
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<TextMesh>().text;

    public static Renderer Look(string name) => Find(name).GetComponent<Renderer>();

    static GameObject[] Untagged => GameObject.FindGameObjectsWithTag("Untagged");

    public static int Count(string name) => Untagged.Count(o => o.name == name);

    public static GameObject Newest(string name) => Untagged.Last(o => o.name == name);

    /// <summary>Puts the pointer down over the object and holds it there for a frame.</summary>
    public static void Press(string name)
    {
        var point = Find(name).transform.position;
        Host.PointerDown(Play.ScreenPoint(point.x, point.z));
        Host.Frame();
    }

    public static GameObject Monster<T>() where T : Component => GameObject.FindGameObjectsWithTag("monster").First(o => o.GetComponent<T>());

    /// <summary>Drags a new bomb from the bomb button so that it lands at (x, z).</summary>
    public static void PlaceBomb(float x, float z) => Play.Drag("_bomb", x, z - 1.3f);

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.001f, $"expected {expected}, was {actual}");
    }

    /// <summary>The effect hides itself within the time given, and is removed half a second later.</summary>
    public static void HidesThenGoes(GameObject effect, float within)
    {
        var renderer = effect.GetComponent<Renderer>();
        for (float end = Time.time + within; renderer.enabled; Host.Frame())
            Assert.True(Time.time < end);
        Host.Run(0.45f);
        Assert.True(effect);
        Host.Run(0.1f);
        Assert.False(effect);
    }

    /// <summary>What the game logs while the action runs.</summary>
    public static string Log(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
