/*
 * Plays levels 2 to 4 through the bomb and tnt buttons, restarting each section with
 * Game.StartLevel. Game.PlaceBomb and Play.Drag aim the pointer 1.3 units lower in z than where
 * the bomb should land. The tests then read bomb positions and colours, rigidbody velocities,
 * gameManager counters, saved medals, lose texts and logged lines after simulated time.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    static BombScript Bomb => Game.Find("sceneBomb").GetComponent<BombScript>();

    [Fact]
    public void BombsAreDraggedFromTheButtonAndSetDownOnAFreeSpot()
    {
        Game.StartLevel(2);
        Game.Press("_bomb");
        Assert.True(Game.Find("sceneBomb"));
        Assert.Equal("1", Game.Text("bombCounter"));
        // With the pointer at z -2 the bomb is held at z -0.7, the 1.3 offset that PlaceBomb
        // relies on. It stays there and turns white once released.
        Host.PointerMove(Play.ScreenPoint(2, -2));
        Host.Frame();
        Game.Near(new Vector3(2, 1.2f, -0.7f), Bomb.transform.position);
        Host.PointerUp();
        Host.Run(0.5f);
        Game.Near(new Vector3(2, 1.2f, -0.7f), Bomb.transform.position);
        Assert.Equal(Color.white, Game.Look("sceneBomb").material.color);
        Assert.True(Bomb.finalPlacement);

        Game.Press("_bomb");
        var second = Game.Newest("sceneBomb").GetComponent<BombScript>();
        // This spot is not free, so the bomb is tinted red (r 1, g 0), and on release the test
        // expects it shifted from x 1 to x 0.
        Host.PointerMove(Play.ScreenPoint(1, 1.7f));
        Host.Run(0.1f);
        Game.Near(new Vector3(1, 1.2f, 3), second.transform.position);
        Assert.Equal(1, second.GetComponent<Renderer>().material.color.r);
        Assert.Equal(0, second.GetComponent<Renderer>().material.color.g);
        Host.PointerUp();
        Host.Frame();
        Game.Near(new Vector3(0, 1.2f, 3), second.transform.position);

        Host.Frame();
        // With both bombs out the counter reads 0, and a further tap adds none.
        Play.Tap("_bomb");
        Assert.Equal(2, gameManager.bombInSceneCount);
        Assert.Equal("0", Game.Text("bombCounter"));

        // A placed bomb can be dragged again: a pointer at z -3 puts it at z -1.7.
        Play.Drag("sceneBomb", -3, -3);
        Game.Near(new Vector3(-3, 1.2f, -1.7f), Bomb.transform.position);
    }

    [Fact]
    public void TheTntButtonAndTheBKeyBlastTheBodiesNearTheBomb()
    {
        Game.StartLevel(2);
        // Pressing with no bomb placed only swaps the texture while it is held, so canExploade
        // stays false.
        Game.Press("_tnt");
        Assert.Equal("tntPressed", Game.Look("_tnt").material.mainTexture.name);
        Host.PointerUp();
        Host.Run(0.2f);
        Assert.Equal("tnt", Game.Look("_tnt").material.mainTexture.name);
        Assert.False(BombScript.canExploade);

        Game.PlaceBomb(1, 2);
        var bomb = Game.Find("sceneBomb");
        Play.Tap("_tnt");
        Host.Frame();
        Assert.False(bomb);
        // Every monster is thrown faster than 1 unit per second, while goodguy stays still.
        foreach (var monster in GameObject.FindGameObjectsWithTag("monster"))
            Assert.True(monster.GetComponent<Rigidbody>().velocity.magnitude > 1);
        Assert.Equal(0, Game.Find("goodguy").GetComponent<Rigidbody>().velocity.magnitude);

        Game.StartLevel(2);
        // At a high frame rate most frames run no physics step, the key-up frame among them.
        Host.frameLength = 1 / 240f;
        Game.PlaceBomb(-6, 1.8f);
        bomb = Game.Find("sceneBomb");
        // The B key must set off the bomb within 0.02 s, about five frames at this rate, and push
        // goodguy.
        Play.Key(KeyCode.B);
        Host.Run(0.02f);
        Assert.False(bomb);
        Assert.True(Game.Find("goodguy").GetComponent<Rigidbody>().velocity.magnitude > 1);
    }

    [Fact]
    public void BlastingEveryMonsterOffWinsTheLevelWithAMedalForOneBomb()
    {
        Game.StartLevel(3);
        Game.PlaceBomb(1, 2);
        Play.Tap("_tnt");
        // Nine seconds is enough for three enemies to be counted destroyed. One bomb earns medal
        // 1, moves the win plane to z 0 and removes the pause sidebar.
        Host.Run(9);
        Assert.Equal(3, gameManager.destroyedEnemy);
        Assert.Equal(1, PlayerPrefs.GetInt("MedalForLevel_3"));
        Assert.Equal(0, Game.Find("winPlane").transform.position.z);
        Assert.True(Game.Find("medal"));
        Assert.False(Game.Find("pauseSidebar"));

        Game.StartLevel(3);
        // With two bombs the run logs the no-medal line, saves 0 and shows no medal object.
        Game.PlaceBomb(-2, -3.5f);
        Game.PlaceBomb(1, 2);
        Play.Tap("_tnt");
        Assert.Contains("No Medal :(", Game.Log(() => Host.Run(9)));
        Assert.Equal(0, PlayerPrefs.GetInt("MedalForLevel_3"));
        Assert.False(Game.Find("medal"));
    }

    [Fact]
    public void LosingShowsWhyAndReloadsTheLevel()
    {
        Game.StartLevel(4);
        Game.PlaceBomb(-6, 1.8f);
        Play.Tap("_tnt");
        Host.Run(5);
        Assert.Equal("Oh no! A brainless has slipped!", Game.Text("loseText"));

        Game.StartLevel(4);
        Game.PlaceBomb(-2, -3.5f);
        // Using one bomb, the first failed blast only logs a retry line and keeps the level
        // playable. The second bomb then ends the level with the out-of-bombs text.
        string log = Game.Log(() => { Play.Tap("_tnt"); Host.Run(12.5f); });
        Assert.Contains("1 bomb left. Try AGAIN...", log);
        Assert.False(Game.Find("checkerBoard"));
        Assert.False(Game.Find("loseText"));

        Game.PlaceBomb(2, -3.5f);
        Play.Tap("_tnt");
        Host.Run(12.5f);
        Assert.Equal("Oops, You ran out of bombs!", Game.Text("loseText"));

        Game.StartLevel(4);
        Game.PlaceBomb(-2, -3.5f);
        Game.PlaceBomb(2, -3.5f);
        var tnt = Game.Find("_tnt");
        // With no bombs left the lose text appears within 0.1 s. The level reloads between 4.3 and
        // 4.6 s, shown by the old tnt object being destroyed and a new one existing.
        Play.Tap("_tnt");
        Host.Run(0.1f);
        Assert.Equal("Oops, You ran out of bombs!", Game.Text("loseText"));
        Host.Run(4.2f);
        Assert.True(tnt);
        Host.Run(0.3f);
        Assert.False(tnt);
        Assert.Equal("level_4", Game.Scene);
        Assert.True(Game.Find("_tnt"));
    }
}
