/*
 * Checks a level button on the second world's selection screen, and the medal icons the first
 * world's screen draws from saved MedalForLevel_ keys.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
    [Fact]
    public void ALevelButtonOpensItsLevelAfterTheClick()
    {
        Game.Start("level_Selection_ep2");
        Host.Frame();
        // The button grows to 3.4 and its sound plays at once, but the level opens only between
        // 0.3 and 0.45 s later.
        Play.Tap("__button_7");
        Assert.Equal(3.4f, Game.Find("__button_7").transform.localScale.x, 3);
        Assert.True(Game.Find("levels").GetComponent<AudioSource>().isPlaying);
        Host.Run(0.3f);
        Assert.Equal("level_Selection_ep2", Game.Scene);
        Host.Run(0.15f);
        Assert.Equal("level_7", Game.Scene);
    }

    [Fact]
    public void LevelButtonsShowTheSavedMedals()
    {
        Game.Start("Logo");
        PlayerPrefs.SetInt("MedalForLevel_1", 1);
        PlayerPrefs.SetInt("MedalForLevel_2", 0);
        Game.Load("level_Selection_ep1");
        Assert.Equal("medalOn", Game.Look("medal_1").material.name);
        Assert.Equal("medalOff", Game.Look("medal_2").material.name);
        Assert.True(Game.Look("medal_2").enabled);
        // Level 3 has no saved key, so its medal is hidden, while a saved 0 shows medalOff.
        Assert.False(Game.Look("medal_3").enabled);
    }
}
