/*
 * Checks timed effects through the test host: creatures that cross a level and burst into an
 * explosion when tapped, texture animations stepped by the clock, and fades, particles, splashes
 * and sound effects that remove themselves after set times.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Theory]
    [InlineData(7, "NPC-Fly")]
    [InlineData(22, "NPC-Candy")]
    public void ACreatureCrossesTheLevelAndATapExplodesIt(int level, string creature)
    {
        Game.StartLevel(level);
        Host.Run(4.9f);
        // No creature appears in the first 4.9 s; the loop then waits up to 1800 frames for one.
        Assert.Equal(0, Game.Count(creature));
        for (int frame = 0; frame < 1800 && Game.Count(creature) == 0; frame++)
            Host.Frame();
        Host.Run(0.5f);
        var npc = Game.Find(creature);
        Play.Tap(npc.transform.position.x, npc.transform.position.z);
        Assert.False(npc);
        var explosion = Game.Newest(creature == "NPC-Fly" ? "flyExplosion" : "candyExplosion");
        // A new explosion must start on the tile at offset (0, 0.5).
        Assert.Equal(0, explosion.GetComponent<Renderer>().material.mainTextureOffset.x);
        Assert.Equal(0.5f, explosion.GetComponent<Renderer>().material.mainTextureOffset.y);
        Game.HidesThenGoes(explosion, 1);

        for (int frame = 0; frame < 1800 && Game.Count(creature) == 0; frame++)
            Host.Frame();
        npc = Game.Find(creature);
        float x = 0;
        for (int frame = 0; frame < 6000 && npc; frame++, Host.Frame())
            x = npc.transform.position.x;
        // x holds the creature's position on the last frame it existed, so it must leave near x =
        // 12 or -12.
        Assert.InRange(System.Math.Abs(x), 11.9f, 12.1f);
    }

    [Fact]
    public void AnimationsFollowTheClockAndStopAfterTheirLastTile()
    {
        Game.Start("level_2");
        Host.frameLength = 0.125f;
        Host.Run(1.125f);
        var water = Game.Look("water").material;
        // 1.125 s is nine times the frame length set above; the water then shows the tile at
        // offset (0.75, 0.5), a quarter of the texture wide.
        Assert.Equal(0.75f, water.mainTextureOffset.x);
        Assert.Equal(0.5f, water.mainTextureOffset.y);
        Assert.Equal(0.25f, water.mainTextureScale.x);

        Game.Start("level_2");
        var eyes = Game.Look("eyes").material;
        Host.Run(0.45f);
        Assert.Equal(0, eyes.mainTextureOffset.x);
        // The delay is drawn at random; with the seed that Game.Start sets it is 2 s, a whole
        // number of passes, and the next pass still plays its tiles.
        bool moved = false;
        for (int frame = 0; frame < 100; frame++, Host.Frame())
            moved |= eyes.mainTextureOffset.x != 0;
        Assert.False(moved);
        for (int frame = 0; frame < 240; frame++, Host.Frame())
            moved |= eyes.mainTextureOffset.x != 0;
        Assert.True(moved);
    }

    [Fact]
    public void EffectsFadeAndRemoveThemselves()
    {
        Game.StartLevel(2);
        var fader = Game.Find("fader");
        Assert.Equal(20, fader.transform.position.y);
        Host.Run(1);
        // About 1 s after the level starts the fader is nearly transparent, and 0.15 s later it is
        // gone.
        Assert.InRange(fader.GetComponent<Renderer>().material.color.a, 0.01f, 0.15f);
        Host.Run(0.15f);
        Assert.False(fader);

        Game.PlaceBomb(-2, -3.5f);
        Play.Tap("_tnt");
        var particles = Game.Find("bombExplosion");
        // The bomb's particles must last between 4.9 and 5 s after the tap.
        Host.Run(4.9f);
        Assert.True(particles);
        Host.Run(0.1f);
        Assert.False(particles);

        GameObject.FindGameObjectsWithTag("monster")[0].transform.position = new Vector3(0, 0.5f, -5.25f);
        Host.Frame();
        Game.HidesThenGoes(Game.Find("splash"), 1.1f);

        // Seeding the stub's generator makes the rest of the test draw the same random values on
        // each run.
        Random.InitState(4);
        Game.Find("goodguy").transform.position = new Vector3(0, 0.5f, -6.5f);
        Host.Frame();
        var sfx = Game.Find("deathSfx");
        var sound = sfx.GetComponent<AudioSource>();
        Host.Frame();
        Assert.True(sound.isPlaying);
        Assert.Equal("death", sound.clip.name);
        Host.Run(0.75f);
        Assert.True(sfx);
        Host.Run(0.1f);
        Assert.False(sfx);
    }
}
