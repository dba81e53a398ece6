/*
 * Plays level scenes through the test host and checks board rules: bodies put past an edge are
 * removed, with monsters and the gas enemy counted in destroyedEnemy and the good guy in
 * destroyedGoodguy. It also checks that a tapped bomb blows up a TNT crate and throws a box, that
 * monsters walk, turn, wake and change face texture when pushed, that a face swells and shrinks,
 * and that props end at fixed places.
 */
using UnityEngine;
using Xunit;

public class BoardTests
{
    static Rigidbody Body(GameObject o) => o.GetComponent<Rigidbody>();

    [Fact]
    public void LeavingTheBoardCountsOnceAndRemoves()
    {
        Game.Start("level_2");
        Host.Frame();
        var box = Game.Find("dropable");
        // At z = -5.25 the box is past the edge, so within 0.1 s it must be gone and a splash must
        // exist.
        box.transform.position = new Vector3(-6, 0.5f, -5.25f);
        Host.Run(0.1f);
        Assert.False(box);
        Assert.True(Game.Find("splash"));

        var monsters = GameObject.FindGameObjectsWithTag("monster");
        // Each monster is sent past a different edge (z = -6.5, x = 10.5, z = -5.25); the count of
        // 3 also shows that the box before them was not counted.
        monsters[0].transform.position = new Vector3(0, 0.5f, -6.5f);
        monsters[1].transform.position = new Vector3(10.5f, 0.5f, 0);
        monsters[2].transform.position = new Vector3(2, 0.5f, -5.25f);
        Host.Run(0.5f);
        Assert.Equal(3, gameManager.destroyedEnemy);
        Assert.All(monsters, m => Assert.False(m));

        var goodguy = Game.Find("goodguy");
        goodguy.transform.position = new Vector3(-10.5f, 0.5f, 0);
        Host.Run(0.5f);
        Assert.Equal(1, gameManager.destroyedGoodguy);
        Assert.False(goodguy);

        // A gas enemy built by hand inside the board must first drift toward +z without being
        // counted, then within another second be removed as the fourth enemy.
        var gas = new GameObject("gas");
        gas.AddComponent<Collider>();
        gas.AddComponent<Rigidbody>();
        gas.AddComponent<BadGuy_Gas>();
        gas.transform.position = new Vector3(0, 0.5f, 5);
        Host.Run(0.1f);
        Assert.True(Body(gas).velocity.z > 0);
        Assert.Equal(3, gameManager.destroyedEnemy);
        Host.Run(1);
        Assert.Equal(4, gameManager.destroyedEnemy);
        Assert.False(gas);

        // After a restart a box pushed off is removed but both counters read zero, so earlier
        // counts must not carry over.
        Game.Start("level_2");
        Host.Frame();
        box = Game.Find("dropable");
        box.transform.position = new Vector3(10.5f, 0.5f, 0);
        Host.Run(0.1f);
        Assert.False(box);
        Assert.Equal(0, gameManager.destroyedEnemy + gameManager.destroyedGoodguy);
    }

    [Fact]
    public void AKnockedTntCrateExplodesAfterItsDelay()
    {
        Game.StartLevel(2);
        var crate = Game.Find("tntCrate");
        var box = Game.Find("dropable");
        box.transform.position = new Vector3(7.5f, 0.5f, 0);
        Game.PlaceBomb(4.5f, -2);
        // The crate still stands on the tapping frame and the box at x = 7.5 has not moved; 0.1 s
        // later the crate is gone and the box moves faster than 1 unit a second.
        Play.Tap("_tnt");
        Assert.True(crate);
        Assert.Equal(0, Body(box).velocity.magnitude);
        Host.Run(0.1f);
        Assert.False(crate);
        Assert.True(Body(box).velocity.magnitude > 1);
    }

    [Fact]
    public void MonstersWalkTurnWakeAndShowTheirMood()
    {
        Game.StartLevel(2);
        var walker = Game.Monster<MonsterMovement>();
        Assert.Equal("calm", walker.GetComponent<Renderer>().material.mainTexture.name);
        float x = walker.transform.position.x;
        Host.Run(0.5f);
        Assert.True(walker.transform.position.x < x);
        Host.Run(1);
        // A localScale.x of -1 mirrors the walker once it has turned from -x to +x; it must turn
        // back within the next 2 s.
        Assert.Equal(-1, walker.transform.localScale.x);
        x = walker.transform.position.x;
        Host.Run(0.5f);
        Assert.True(walker.transform.position.x > x);
        Host.Run(2);
        Assert.Equal(1, walker.transform.localScale.x);

        var bigMouth = Game.Monster<BigMouthScareManager>();
        Body(bigMouth).AddForce(0, 0, 0.5f, ForceMode.Impulse);
        Host.Frame();
        Body(bigMouth).Sleep();
        x = bigMouth.transform.position.x;
        // Though its body was put to sleep, the big mouth must walk 2 units along +x in the next
        // second, checked to one decimal place.
        Host.Run(1);
        Assert.False(Game.Look("sleepingFace").enabled);
        Assert.Equal(x + 2, bigMouth.transform.position.x, 1);

        var goodguy = Game.Find("goodguy");
        Body(walker).AddForce(0, 0, 1, ForceMode.Impulse);
        Body(Game.Find("face").transform.parent.gameObject).AddForce(0, 0, 1, ForceMode.Impulse);
        Body(goodguy).AddForce(0, 0, 1, ForceMode.Impulse);
        Host.Frame();
        Assert.Equal("scared", walker.GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("scared", Game.Look("face").material.mainTexture.name);
        Assert.Equal("afraid", goodguy.GetComponent<Renderer>().material.mainTexture.name);
        Body(goodguy).Sleep();
        Host.Frame();
        Assert.Equal("happy", goodguy.GetComponent<Renderer>().material.mainTexture.name);
    }

    [Fact]
    public void AFaceBreathesWiderAndShorterThenBack()
    {
        Game.StartLevel(2);
        var face = Game.Find("face").transform;
        float widest = 0, shortest = 1;
        // Scale is read before each frame, the first read being the start; the face must reach
        // 1.05 wide and 0.9 deep, then settle back to 1.
        for (int frame = 0; frame < 110; frame++, Host.Frame())
        {
            widest = System.Math.Max(widest, face.localScale.x);
            shortest = System.Math.Min(shortest, face.localScale.z);
        }
        Assert.Equal(1.05f, widest, 3);
        Assert.Equal(0.9f, shortest, 3);
        Host.Run(1.5f);
        Assert.Equal(1, face.localScale.x, 3);
        Assert.Equal(1, face.localScale.z, 3);
    }

    [Fact]
    public void PropsTakeAMaterialFollowTurnAndSleep()
    {
        Game.Start("level_2");
        var stand = Game.Find("stand");
        var bigMouth = Game.Monster<BigMouthScareManager>();
        Body(stand).AddForce(0, 0, 5, ForceMode.Impulse);
        Body(bigMouth).AddForce(0, 0, 5, ForceMode.Impulse);
        Host.Run(1);
        // Vector3 equality is exact in these stubs, so after the same push of 5 along z both
        // bodies must end on exactly these points.
        Assert.Equal(new Vector3(6, 0.5f, 3), stand.transform.position);
        Assert.Equal(new Vector3(1, 0.5f, 3), bigMouth.transform.position);
        Assert.Equal(90, stand.transform.eulerAngles.y, 1);
        Assert.Equal(20, Game.Find("spinner").transform.eulerAngles.y, 1);

        var box = Game.Find("dropable");
        Assert.Contains(box.GetComponent<Renderer>().material, box.GetComponent<BoxRandomMaterial>().boxMaterials);

        var breathing = Game.Find("face").transform.parent;
        breathing.position = new Vector3(-2, 0.5f, 0);
        Host.Frame();
        // The marker keeps an offset of (0, 1, 1) from the breathing object after one frame.
        Assert.Equal(new Vector3(-2, 1.5f, 1), Game.Find("marker").transform.position);
    }
}
