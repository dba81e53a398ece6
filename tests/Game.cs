using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts the game afresh at a scene that the example builds, and reads what it shows.</summary>
static class Game
{
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        GlobalGameStateManager.lastSaveTime = 0;
        WinLevelPlane.canAnimateWinScreen = false;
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
