/*
 * Tests a level's on-screen controls through the shared Game, Play and Host helpers. Each test
 * taps buttons or presses keys, advances simulated time, then reads transforms, texts, textures,
 * Time.timeScale and PlayerPrefs. The pause sidebar's x position shows whether it is open: -4.7
 * when open and -7.35 when closed on the default screen. Go re-enables the win animation because
 * Game.Start switches it off.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
    static float SidebarX => Game.Find("pauseSidebar").transform.position.x;

    [Fact]
    public void ThePauseSidebarPausesSwitchesSoundAndLeaves()
    {
        Game.StartLevel(2);
        Play.Tap("_pauseHUD");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Find("pausePlane"));
        Host.Run(0.5f);
        Assert.Equal(-4.7f, SidebarX, 2);
        Play.Tap("_pauseHUD");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Find("pausePlane"));
        Host.Run(0.5f);
        Assert.Equal(-7.35f, SidebarX, 2);

        // The P key pauses without sliding the sidebar out, so x stays at its closed -7.35.
        Play.Key(KeyCode.P);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-7.35f, SidebarX, 2);
        Play.Key(KeyCode.P);
        Assert.Equal(1, Time.timeScale);
        // A pause from the application does slide the sidebar open. Pausing again after a resume
        // must leave it open, and one tap on the pause button still resumes.
        Host.ApplicationPause(true);
        Host.Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-4.7f, SidebarX, 2);
        Host.ApplicationPause(false);
        Host.ApplicationPause(true);
        Host.Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-4.7f, SidebarX, 2);
        Play.Tap("_pauseHUD");
        Assert.Equal(1, Time.timeScale);

        Play.Tap("_sound");
        Assert.Equal(0, PlayerPrefs.GetInt("soundEnabled"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("soundOff", Game.Look("_sound").material.mainTexture.name);
        Play.Tap("_sound");
        Assert.Equal(1, PlayerPrefs.GetInt("soundEnabled"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("soundOn", Game.Look("_sound").material.mainTexture.name);

        // Captured before the replay so that its destruction proves the level really reloaded, not
        // just kept the same scene name.
        var tnt = Game.Find("_tnt");
        Play.Tap("_replay");
        Assert.False(tnt);
        Assert.Equal("level_2", Game.Scene);
        Play.Tap("_menu");
        Assert.Equal("WorldSelection", Game.Scene);
    }

    [Theory]
    [InlineData(1280, 720, 8.367f, 10.867f, -8.716f)]
    [InlineData(1024, 768, 6.249f, 8.749f, -5.902f)]
    public void ButtonsAndSidebarMoveForTheScreensShape(int width, int height, float bomb, float tnt, float sidebar)
    {
        // The screen size is set while on Logo so that level_12 loads with it. On 1280x720 both
        // buttons and the sidebar sit further out than on 1024x768.
        Game.Start("Logo");
        Host.SetScreen(width, height);
        Game.Load("level_12");
        Assert.Equal("12", Game.Text("levelNumber"));
        Assert.Equal("1", Game.Text("medalBombs"));
        Assert.Equal(bomb, Game.Find("_bomb").transform.position.x, 2);
        Assert.Equal(tnt, Game.Find("_tnt").transform.position.x, 2);
        Assert.Equal(sidebar, SidebarX, 2);
        Game.Load("level_7");
        Assert.Equal("7", Game.Text("levelNumber"));
    }

    [Fact]
    public void TheWinPlaneButtonsLeadOn()
    {
        Go("level_4", "nextLevelBtn", "level_5");
        Go("level_5", "nextLevelBtn", "WorldSelection");
        Go("level_7", "chooseLevelBtn", "level_Selection_ep2");
        Go("level_7", "reloadBtn", "level_7");
    }

    static void Go(string level, string button, string scene)
    {
        Game.Start(level);
        WinLevelPlane.canAnimateWinScreen = true;
        // 1.2 seconds lets the win plane appear. After a tap the button has grown to 2.25 and the
        // plane still exists at 0.1 s; by 0.2 s the plane is gone and the next scene is open.
        Host.Run(1.2f);
        var plane = Game.Find("winPlane");
        Play.Tap(button);
        Host.Run(0.1f);
        Assert.True(plane);
        Assert.Equal(2.25f, Game.Find(button).transform.localScale.x, 3);
        Host.Run(0.1f);
        Assert.False(plane);
        Assert.Equal(scene, Game.Scene);
    }

    [Fact]
    public void TheTutorialHidesOnABombOrOnALateTouch()
    {
        Game.StartLevel(1);
        Host.Run(1);
        Game.PlaceBomb(2, -0.7f);
        Host.Frame();
        Assert.False(Game.Look("arrow").enabled);
        Assert.False(Game.Find("bombIcon"));
        Assert.True(Game.Look("finger2").enabled);

        Game.StartLevel(1);
        Host.Run(1);
        // The first tap, one second in, leaves the arrow shown. Only the tap after a further 3.1
        // seconds hides the whole tutorial.
        Play.Tap(-3, -3);
        Host.Run(0.5f);
        Assert.True(Game.Look("arrow").enabled);
        Host.Run(2.6f);
        Play.Tap(-3, -3);
        Host.Run(0.3f);
        Assert.False(Game.Look("arrow").enabled);
        Assert.False(Game.Look("circle").enabled);
        Assert.False(Game.Look("finger").enabled);
        Assert.False(Game.Find("bombIcon"));
        Assert.False(Game.Look("finger2").enabled);
    }
}
