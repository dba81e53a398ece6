/*
 * Runs the main menu's two buttons, the saved game state it creates and updates, and its crow
 * spawner. Results are read from scene names, Host.quit, PlayerPrefs and logged lines after
 * simulated time.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuButtonsOpenWorldSelectionAndQuit()
    {
        Game.Start("MainMenu");
        // A tap away from the buttons must change nothing for a second.
        Play.Tap(8, -6);
        Host.Run(1);
        Assert.Equal("MainMenu", Game.Scene);
        Assert.False(Host.quit);

        Play.Tap("Button_1");
        var sound = Game.Find("menu").GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Equal("tap", sound.clip.name);
        // The tap sound plays at once; the scene changes only between 0.3 and 0.45 s later.
        Host.Run(0.3f);
        Assert.Equal("MainMenu", Game.Scene);
        Host.Run(0.15f);
        Assert.Equal("WorldSelection", Game.Scene);

        Game.Start("MainMenu");
        Play.Tap("Button_2");
        Assert.True(Host.quit);
    }

    [Fact]
    public void GameStateStartsFreshThenKeepsTheTimePlayed()
    {
        Game.Start("MainMenu");
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("soundEnabled"));
        Assert.True(PlayerPrefs.HasKey("totalGameTimePassed"));
        Host.Run(2);
        Game.Load("level_1");
        Host.Run(4);
        Assert.Contains("Continue old game...", Game.Log(() => Game.Load("MainMenu")));
        Host.Run(2);
        // The saved play time must have been written within about the last 1.1 seconds of
        // simulated time.
        Assert.InRange(PlayerPrefs.GetFloat("totalGameTimePassed"), Time.time - 1.1f, Time.time);
    }

    [Fact]
    public void SpawnerSendsACrowEveryTwoSecondsAndATapExplodesIt()
    {
        Game.Start("MainMenu");
        // The first crow arrives between 1.9 and 2.1 s, then one more every two seconds.
        Host.Run(1.9f);
        Assert.Equal(0, Game.Count("NPC-Crow"));
        Host.Run(0.2f);
        Assert.Equal(1, Game.Count("NPC-Crow"));
        Host.Run(2);
        Assert.Equal(2, Game.Count("NPC-Crow"));
        Host.Run(2);
        Assert.Equal(3, Game.Count("NPC-Crow"));

        // The newest crow is still near the edge, away from the buttons.
        var crow = Game.Newest("NPC-Crow").transform.position;
        Assert.Contains("Touch On CROW", Game.Log(() => Play.Tap(crow.x, crow.z)));
        Assert.Equal(2, Game.Count("NPC-Crow"));
        Game.HidesThenGoes(Game.Find("crowExplosion"), 1);
    }
}
