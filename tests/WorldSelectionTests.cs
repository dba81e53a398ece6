/*
 * Tests the world selection screen: the medal total, the strip of worlds that a drag scrolls and
 * snaps, and the world buttons, whose locks and labels come from saved medals. Stops on the strip
 * lie 9 units apart, so the expected x values are 0, -9, -45 and -54. Drag works in screen pixels,
 * while Play.Drag works in world units.
 */
using UnityEngine;
using Xunit;

public class WorldSelectionTests
{
    [Fact]
    public void AMedalOnEachOfTheThirtyLevelsCountsThirty()
    {
        Game.Start("Logo");
        for (int level = 1; level <= 30; level++)
            PlayerPrefs.SetInt("MedalForLevel_" + level, 1);
        string log = Game.Log(() => { Game.Load("WorldSelection"); Host.Run(0.2f); });
        Assert.Contains("We have 30 medal(s) in total.", log);
        Assert.Equal("30", Game.Text("medalCount"));
    }

    /// <summary>At a slow frame rate a drag passes 18 units; its snap still ends on the next stop.</summary>
    [Fact]
    public void ALongDragSnapsToTheNextStopAndTheStripScrollsOn()
    {
        Game.Start("WorldSelection");
        Host.frameLength = 0.1f;
        Host.Frame();
        var strip = Game.Find("strip").transform;
        Drag(1, -10);
        Assert.Equal(-9, strip.position.x);
        // Ten moves of 83 pixels, 830 in all, carry the strip five stops on, from -9 to -54, where
        // the title reads Coming Soon. One 10 pixel move right then brings it one stop back, to
        // -45.
        Drag(10, -83);
        Assert.Equal(-54, strip.position.x);
        Assert.Equal("Coming Soon...", Game.Text("levelTitle"));
        Drag(1, 10);
        Assert.Equal(-45, strip.position.x);
    }

    /// <summary>
    /// Presses at pixel (1200, 400) and moves the pointer one step per frame. It then holds one
    /// still frame, releases, and gives the strip two seconds to settle.
    /// </summary>
    static void Drag(int moves, float step)
    {
        var point = new Vector3(1200, 400, 0);
        Host.PointerDown(point);
        Host.Frame();
        for (int i = 1; i <= moves; i++)
        {
            Host.PointerMove(point + new Vector3(step * i, 0, 0));
            Host.Frame();
        }
        Host.Frame();
        Host.PointerUp();
        Host.Run(2);
    }
}

public class WorldStripTests
{
    [Fact]
    public void ShortDragsSnapToTheNextWorldAndBack()
    {
        Game.Start("WorldSelection");
        Host.Run(0.6f);
        var strip = Game.Find("strip").transform;
        // A 3 unit drag left from the first world moves the strip one stop to -9, shows Level 2
        // and puts the bulb at x -2. Dragging right from the first world leaves the strip at 0 and
        // opens nothing.
        Play.Drag("ep_1_button", -3, 4);
        Host.Run(1);
        Assert.Equal(-9, strip.position.x);
        Assert.Equal("Level 2", Game.Text("levelTitle"));
        Assert.Equal(-2, Game.Find("bulb").transform.position.x);

        Play.Drag("ep_2_button", 3, 4);
        Host.Run(1);
        Assert.Equal(0, strip.position.x);
        Assert.Equal("Level 1", Game.Text("levelTitle"));
        Play.Drag("ep_1_button", 3, 4);
        Host.Run(1);
        Assert.Equal(0, strip.position.x);
        Assert.Equal("WorldSelection", Game.Scene);
    }

    [Fact]
    public void WorldButtonsOpenOnlyUnlockedWorldsAtRest()
    {
        Game.Start("WorldSelection");
        Host.Run(0.6f);
        // With no medals saved the second world stays locked, so tapping its button does nothing.
        Play.Tap("ep_2_button");
        Host.Run(1);
        Assert.Equal("WorldSelection", Game.Scene);

        Game.Start("Logo");
        for (int level = 1; level <= 3; level++)
            PlayerPrefs.SetInt("MedalForLevel_" + level, 1);
        Game.Load("WorldSelection");
        Host.Run(0.6f);
        // A tap right after the drag opens nothing. A tap once the strip has rested grows the
        // button to 6.6 and opens the second world within 0.6 s.
        Play.Drag("ep_1_button", -3, 4);
        Play.Tap("ep_2_button");
        Host.Run(1);
        Assert.Equal("WorldSelection", Game.Scene);

        Play.Tap("ep_2_button");
        Host.Run(0.2f);
        Assert.Equal(6.6f, Game.Find("ep_2_button").transform.localScale.x);
        Host.Run(0.4f);
        Assert.Equal("level_Selection_ep2", Game.Scene);
    }

    [Fact]
    public void MedalsRemoveLocksAndFillTheLabels()
    {
        Game.Start("Logo");
        for (int level = 1; level <= 3; level++)
            PlayerPrefs.SetInt("MedalForLevel_" + level, 1);
        PlayerPrefs.SetInt("MedalForLevel_4", 0);
        // 3725 seconds is 1 h 2 min 5 s, shown as 01 : 02 : 05. The first and last locks are
        // hidden and the four between them stay active.
        PlayerPrefs.SetFloat("totalGameTimePassed", 3725);
        Assert.Contains("We have 3 medal(s) in total.", Game.Log(() => Game.Load("WorldSelection")));
        Host.Run(0.1f);
        var locks = Game.Find("worlds").GetComponent<WorldsManager>().worldLocks;
        Assert.Equal(new[] { false, true, true, true, true, false }, System.Array.ConvertAll(locks, l => l.activeSelf));
        Assert.Equal("3/5", Game.Text("medals_1"));
        Assert.Equal("0/5", Game.Text("medals_2"));
        Assert.Equal(" x  6", Game.Text("medals_3"));
        Assert.Equal("3", Game.Text("medalCount"));
        Assert.Equal("01 : 02 : 05", Game.Text("timePlayed"));
    }
}
