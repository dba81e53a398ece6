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

    /// <summary>At a slow frame rate a drag of 18.5 units keeps the previous jump and ends off a stop.</summary>
    [Fact]
    public void AReleaseOneUnitOffAStopSnapsToIt()
    {
        Game.Start("WorldSelection");
        Host.frameLength = 0.1f;
        Host.Frame();
        var strip = Game.Find("strip").transform;
        Drag(5, -34);
        Assert.Equal(-9, strip.position.x);
        Drag(10, -37);
        Assert.Equal(-27, strip.position.x);
        Assert.Equal("Level 4", Game.Text("levelTitle"));
    }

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
