/*
 * Does the engine's part of loading a scene: builds, in code, the objects of each scene that the
 * scripts load, with the fields they read. Art and sound are blank placeholders.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each scene of the build list is built here in code when it loads. Open wipes the engine and
/// loads a scene by name, the load raises sceneLoaded, and Build then adds the camera and that
/// scene's objects, setting the fields their scripts read. The helpers at the bottom make an object
/// and return it, so calls nest, as in Seen(Text(Obj(...))).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// 39 names in this order: Logo, MainMenu, WorldSelection, level_Selection_ep1 to ep6, then
    /// level_1 to level_30. Index 0, Logo, is where the program starts when given no scene name.
    /// </summary>
    public static readonly string[] BuildList = new[] { "Logo", "MainMenu", "WorldSelection" }
        .Concat(Enumerable.Range(1, 6).Select(n => "level_Selection_ep" + n))
        .Concat(Enumerable.Range(1, 30).Select(n => "level_" + n)).ToArray();

    /// <summary>
    /// C# runs this constructor before any member of Scenes is first used. The first Open, or
    /// reading BuildList to pass to it, therefore subscribes Build before any scene loads.
    /// </summary>
    static Scenes()
    {
        SceneManager.sceneLoaded += Build;
    }

    /// <summary>Forgets the engine's state and loads a scene of the build list.</summary>
    public static void Open(string scene)
    {
        // Reset comes first. It destroys every object, clears scripts, coroutines and pending
        // destructions, and puts time, input, volume and screen back to their starting values. The
        // new scene shares nothing with the last one, and a screen size set before Open is lost,
        // which is why the program sets it after.
        Host.Reset(BuildList);
        // Load finishes the load now, through LoadPending, instead of leaving it to the end of the
        // next frame, so the scene's objects exist when Open returns.
        Host.Load(scene);
    }

    /// <summary>
    /// Every scene first gets the Main Camera at (0, 20, 0), and then the name picks the builder.
    /// Any name matching none of the first four cases builds a level, with the tutorial only for
    /// level_1. For level_Selection_ep3, the text after the 18-character prefix is 3, so
    /// BuildLevelSelection(3) runs; that suffix must be an integer for int.Parse.
    /// </summary>
    static void Build(Scene scene)
    {
        var camera = Add<Camera>(Obj("Main Camera", 0, 20, 0));
        // In Unity's terms an orthographic size is half the view's height, so the view is 15 world
        // units tall, the depth of the fader and pause plates.
        camera.orthographicSize = 7.5f;
        if (scene.name == "Logo")
            BuildLogo();
        else if (scene.name == "MainMenu")
            BuildMainMenu();
        else if (scene.name == "WorldSelection")
            BuildWorldSelection();
        else if (scene.name.StartsWith("level_Selection_ep"))
            BuildLevelSelection(int.Parse(scene.name.Substring("level_Selection_ep".Length)));
        else
            BuildLevel(scene.name == "level_1");
    }

    /// <summary>
    /// Neither object gets a renderer or a collider; they only carry their scripts.
    /// </summary>
    static void BuildLogo()
    {
        Add<LogoVM>(Obj("logo", 0, 0, 0));
        Add<StringToInt>(Obj("stringToInt", 0, 0, 0));
    }

    /// <summary>
    /// The tap clip is 0.3 s, which is 13230 samples at 44100 Hz (see Clip), and an AudioSource is
    /// added on the same object. The two buttons are 6 by 1.5 plates at z 1 and z -2.
    /// </summary>
    static void BuildMainMenu()
    {
        var menu = Add<MenuController>(Obj("menu", 0, 0, 0));
        menu.tap = Clip("tap", 0.3f);
        Add<AudioSource>(menu.gameObject);
        Button("Button_1", 0, 1, 6, 1.5f);
        Button("Button_2", 0, -2, 6, 1.5f);
        Add<GlobalGameStateManager>(Obj("gameState", 0, 0, 0));
        // The spawner is given the inactive crow and explosion prefabs made by Creature and
        // Explosion, not live objects.
        var spawner = Add<NPCSpawner>(Obj("spawner", 0, 2, 3));
        spawner.objectToSpawn = Creature("crow", 2, 4);
        spawner.explosionFx = Explosion("crowExplosion");
        Fader();
    }

    /// <summary>
    /// The world buttons, locks and medal labels are all made children of strip. Each world is nine
    /// units further along x: world 1 at x 0, world 6 at x 45. Strip sits at the origin, so their
    /// local and world points agree.
    /// </summary>
    static void BuildWorldSelection()
    {
        var strip = Add<MainMover>(Obj("strip", 0, 0, 0));
        strip.bulb = Seen(Obj("bulb", 0, 0.5f, -5));
        strip.levelTitle = Text(Obj("levelTitle", 0, 0.5f, 5), "");
        strip.bulbPositions = new[] { -3f, -2f, -1f, 0f, 1f, 2f, 3f };
        var worlds = Add<WorldsManager>(Obj("worlds", 0, 0, 0));
        worlds.worldButtons = Enumerable.Range(1, 6).Select(n => Button("ep_" + n + "_button", 9 * (n - 1), 0, 6, 6, strip.gameObject)).ToArray();
        worlds.worldLocks = Enumerable.Range(2, 6).Select(n => Button("lock_" + n, 9 * (n - 1), 0, 6, 6, strip.gameObject, 1)).ToArray();
        worlds.medalTextLable = Enumerable.Range(1, 6).Select(n => Text(Obj("medals_" + n, 9 * (n - 1), 0.5f, -3.5f, strip.gameObject), "")).ToArray();
        // Its click clip is 0.2 s, which is 8820 samples.
        var buttons = Add<WorldSelectionButtons>(Obj("worldButtons", 0, 0, 0));
        buttons.clickSfx = Clip("click", 0.2f);
        Add<AudioSource>(buttons.gameObject);
        Add<MedalCounter>(Text(Obj("medalCount", -10, 0.5f, 6.5f), ""));
        Add<GameTimePassed>(Text(Obj("timePlayed", 8, 0.5f, 6.5f), ""));
    }

    /// <summary>
    /// Each world page gets five level buttons, with level = 5 * (world - 1) + k and x = 4k - 12.
    /// World 3 gives levels 11 to 15 at x -8, -4, 0, 4 and 8. Each level's text and medal are
    /// children of its button, and all five share the two medal materials made once above.
    /// </summary>
    static void BuildLevelSelection(int world)
    {
        var levels = Add<LevelButtonManager>(Obj("levels", 0, 0, 0));
        levels.clickSfx = Clip("click", 0.2f);
        Add<AudioSource>(levels.gameObject);
        var medalOn = new Material { name = "medalOn" };
        var medalOff = new Material { name = "medalOff" };
        for (int k = 1; k <= 5; k++)
        {
            int level = 5 * (world - 1) + k;
            var button = Button("__button_" + level, 4 * k - 12, 0, 3, 3);
            var state = Add<ButtonStateSelector>(button);
            state.buttonIndex = level;
            state.buttonTextObject = Seen(Text(Obj("text_" + level, 4 * k - 12, 0.5f, 0, button), level.ToString()));
            state.buttonTapObject = button;
            state.medalTrophy = Seen(Obj("medal_" + level, 4 * k - 12, 0.5f, -2, button));
            state.medalOnMat = medalOn;
            state.medalOffMat = medalOff;
        }
    }

    /// <summary>
    /// Every level is built from this one layout; only the tutorial objects depend on the argument.
    /// The bomb, creatures, explosions, particles, sound objects and splash are inactive prefabs,
    /// kept for Instantiate to copy.
    /// </summary>
    static void BuildLevel(bool tutorial)
    {
        var manager = Add<gameManager>(Obj("gameManager", 0, 3, 0));
        var bomb = Add<BombScript>(Seen(Prefab("bomb")));
        bomb.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        Add<Collider>(bomb.gameObject).isTrigger = true;
        bomb.explosionFX = Particles("bombExplosion");
        manager.bombObject = bomb.gameObject;
        // Obj gives this plate the scale (20, 0.1, 12), laid at y 0.1.
        manager.checkerBoard = Seen(Obj("checkerBoard", 0, 0.1f, 0, null, 20, 12));
        // The bomb and TNT buttons sit side by side at z -6.6, at x 8 and x 10.5. Both also get
        // FixButtonPositionOnAllResolutions below.
        manager.bombBtnObject = Seen(Button("_bomb", 8, -6.6f, 1.6f, 1.2f));
        var tnt = Add<TntButtonPressed>(Seen(Button("_tnt", 10.5f, -6.6f, 1.6f, 1.2f)));
        tnt.stateTextures = new[] { Tex("tnt"), Tex("tntPressed") };
        Add<FixButtonPositionOnAllResolutions>(manager.bombBtnObject);
        Add<FixButtonPositionOnAllResolutions>(tnt.gameObject);
        // No field holds this text object; it carries the tag bombCounterText instead.
        Text(Obj("bombCounter", 8, 0.6f, -5.6f), "").gameObject.tag = "bombCounterText";
        // Four creature prefabs, each with its atlas tile counts, for example crow 2 by 4 and
        // candy 6 by 3.
        manager.npc = new[] { Creature("crow", 2, 4), Creature("fly", 2, 1), Creature("alien", 1, 1), Creature("candy", 6, 3) };
        manager.explosionFx = new[] { Explosion("crowExplosion"), Explosion("flyExplosion"), Explosion("candyExplosion"), Explosion("alienExplosion") };

        // The HUD buttons are children of pauseSidebar and are placed at its y of 2. The pause
        // plate is 24 by 15, the same size as the fader.
        var hud = Add<HudManagaer>(Obj("pauseSidebar", -8.35f, 2, 0));
        manager.pauseManager = hud.gameObject;
        Seen(Button("_pauseHUD", -5.85f, 5.5f, 1.2f, 1.2f, hud.gameObject, 2));
        Seen(Button("_replay", -10.35f, 3, 1.2f, 1.2f, hud.gameObject, 2));
        hud.soundButton = Seen(Button("_sound", -10.35f, 0, 1.2f, 1.2f, hud.gameObject, 2));
        hud.soundBtnTextures = new[] { Tex("soundOn"), Tex("soundOff") };
        Seen(Button("_menu", -10.35f, -3, 1.2f, 1.2f, hud.gameObject, 2));
        hud.pausePlane = Seen(Obj("pausePlane", 0, 1.5f, 0, null, 24, 15));
        // Both objective labels carry the same script and differ only by iconIndex, 1 and 2.
        Add<HUDlevelObjectives>(Text(Obj("levelNumber", -2, 0.5f, 6.8f), "")).iconIndex = 1;
        Add<HUDlevelObjectives>(Text(Obj("medalBombs", 2, 0.5f, 6.8f), "")).iconIndex = 2;

        // The win plane is a 12 by 8 plate at z -13, and its medal and three buttons are its
        // children. The buttons lie in a row at z -15, x 3, 0 and -3, at y 5.6, above the plate's
        // y of 5. The boom clip is one second long, 44100 samples.
        var win = Add<WinLevelPlane>(Seen(Obj("winPlane", 0, 5, -13, null, 12, 8)));
        Add<AudioSource>(win.gameObject);
        win.medal = Seen(Obj("medal", 0, 5.5f, -11, win.gameObject));
        win.boomFx = Clip("boom", 1);
        win.particleFx = Particles("medalParticles");
        Add<NextLevelButton>(win.gameObject);
        Button("nextLevelBtn", 3, -15, 2, 1.2f, win.gameObject, 5.6f);
        Button("chooseLevelBtn", 0, -15, 2, 1.2f, win.gameObject, 5.6f);
        Button("reloadBtn", -3, -15, 2, 1.2f, win.gameObject, 5.6f);
        // The lose screen's 24 by 2 trail and its text are children of gameOver, all at (0, 5, 0)
        // except the text's y of 5.2.
        var lose = Add<GameOverText>(Obj("gameOver", 0, 5, 0));
        lose.backTrail = Seen(Obj("backTrail", 0, 5, 0, lose.gameObject, 24, 2));
        lose.loseText = Text(Obj("loseText", 0, 5.2f, 0, lose.gameObject), "");
        Fader();
        // Only level_1 gets the tutorial objects, all children of tutorial at y 4. Circle and
        // finger sit at x 8, z -6.6, over the _bomb button, and finger2 sits at x 10.5, z -6, by
        // the _tnt button.
        if (tutorial)
        {
            var guide = Add<TutorialManager>(Obj("tutorial", 0, 4, 0));
            guide.arrow = Seen(Obj("arrow", 6, 4, -4, guide.gameObject));
            guide.circle = Seen(Obj("circle", 8, 4, -6.6f, guide.gameObject));
            guide.finger = Seen(Obj("finger", 8, 4, -6.6f, guide.gameObject));
            guide.finger2 = Seen(Obj("finger2", 10.5f, 4, -6, guide.gameObject));
            guide.bombIcon = Seen(Obj("bombIcon", 8, 4, -5, guide.gameObject));
        }

        // The sound and splash prefabs that the bodies on the board share.
        GameObject pech = Sfx("pech", true, false, false), ouch = Sfx("ouch", false, true, false), death = Sfx("death", false, false, true), splash = Splash();
        // A local function, so each monster reuses the four shared prefabs captured above. Each
        // monster gets a Body, the tag monster, and a BadguyAI holding those prefabs.
        GameObject Monster(float x, float z)
        {
            var monster = Body("monster", x, z);
            monster.tag = "monster";
            var ai = Add<BadguyAI>(monster);
            ai.pechSfxObj = pech;
            ai.ouchSfxObj = ouch;
            ai.deathSfxObj = death;
            ai.waterSplash = splash;
            return monster;
        }

        // The board: three monsters close together, so that one bomb at (1, 2) reaches them all.
        var breathing = Monster(-1, 1);
        // The face is a child of the breathing monster, 0.6 above its body's y of 0.5, and holds
        // two textures, calm and scared.
        var face = Add<BreathAnimation>(Seen(Obj("face", -1, 1.1f, 1, breathing)));
        face.attitudeTextures = new[] { Tex("calm"), Tex("scared") };
        var walking = Monster(1, 1);
        Add<MonsterMovement>(walking);
        Add<ScareTextureManager>(walking).attitudeTextures = new[] { Tex("calm"), Tex("scared") };
        // The walking monster starts at x 1, between these two triggers at x -1.5 and x 3.5 on its
        // row, z 1. Trigger tags each with its name, dirChanger.
        Trigger("dirChanger", -1.5f, 1);
        Trigger("dirChanger", 3.5f, 1);
        // The third monster, at (1, 3), gets a sleepingFace child and ForceSleep as well.
        var bigMouth = Add<BigMouthScareManager>(Monster(1, 3));
        bigMouth.childTexture = Seen(Obj("sleepingFace", 1, 1.1f, 3, bigMouth.gameObject));
        Add<ForceSleep>(bigMouth.gameObject);
        // The marker is not parented. It starts at (-1, 1.5, 2), which is the breathing monster's
        // (-1, 0.5, 1) plus the offset (0, 1, 1).
        var marker = Add<FollowParent>(Seen(Obj("marker", -1, 1.5f, 2)));
        marker.targetToFollow = breathing;
        marker.offset = new Vector3(0, 1, 1);

        // The goodguy shares the death sound and splash prefabs with the monsters, but gets no
        // pech or ouch sound. Its eyes child is set to a 4 by 1 atlas.
        var goodguy = Add<GoodguyAI>(Body("goodguy", -6, 3));
        goodguy.gameObject.tag = "goodguy";
        goodguy.attitudeTextures = new[] { Tex("happy"), Tex("afraid") };
        goodguy.deathSfxObj = death;
        goodguy.waterSplash = splash;
        var eyes = Add<AnimatedAtlasWithDelay>(Seen(Obj("eyes", -6, 1.1f, 3, goodguy.gameObject)));
        eyes.uvAnimationTileX = 4;
        eyes.uvAnimationTileY = 1;

        // The crate and the dropable box lie at z -2 on either side, at x 6 and x -6. The box is
        // given three materials.
        Add<TntCrate>(Body("tntCrate", 6, -2)).explosionFX = Particles("crateExplosion");
        var box = Add<BoxRandomMaterial>(Body("dropable", -6, -2));
        box.gameObject.tag = "dropable";
        box.boxMaterials = new[] { new Material { name = "wood" }, new Material { name = "metal" }, new Material { name = "stone" } };
        Add<OutOfLevelBoundsDestroyer>(box.gameObject);
        // The stand at (6, 3) is its own pivot for AutomaticRotator, and the spinner is its child,
        // 0.6 above it.
        var stand = Body("stand", 6, 3);
        Add<RotatorStand>(stand);
        Add<AutomaticRotator>(stand).pivot = stand;
        Add<SpinnerRotator>(Seen(Obj("spinner", 6, 1.1f, 3, stand)));

        // The water's trigger reaches high, so that bodies thrown upwards still fall into it.
        var water = Seen(Trigger("water", 0, -5.25f, 24, 1.5f));
        // This replaces the tag water that Trigger gave the object.
        water.tag = "waterLevel";
        water.GetComponent<Collider>().size = new Vector3(1, 400, 1);
        Add<WaterLevel>(water).waterSplash = splash;
        // The ripple atlas on the water has 4 by 2 tiles.
        var ripples = Add<AnimatedAtlas>(water);
        ripples.uvAnimationTileX = 4;
        ripples.uvAnimationTileY = 2;
    }

    /// <summary>A solid object with a body, resting on the board.</summary>
    static GameObject Body(string name, float x, float z)
    {
        // A unit cube, since Obj keeps scale 1 when no width or depth is given. It is centred at y
        // 0.5 and gets a renderer, a collider and a rigidbody.
        var body = Seen(Obj(name, x, 0.5f, z));
        Add<Collider>(body);
        Add<Rigidbody>(body);
        return body;
    }

    /// <summary>
    /// Each sound object is an inactive prefab named NAMESfx with its own AudioSource. The three
    /// flags go into playPech, playOuch and playDeath, and each clip set holds one clip. BuildLevel
    /// makes three such objects, each with exactly one flag true.
    /// </summary>
    static GameObject Sfx(string name, bool pech, bool ouch, bool death)
    {
        var sfx = Add<SfxManager>(Prefab(name + "Sfx"));
        Add<AudioSource>(sfx.gameObject);
        sfx.playPech = pech;
        sfx.playOuch = ouch;
        sfx.playDeath = death;
        sfx.pechSfx = new[] { Clip("pech", 0.5f) };
        sfx.ouchSfx = new[] { Clip("ouch", 0.5f) };
        sfx.deathSfx = new[] { Clip("death", 0.8f) };
        return sfx.gameObject;
    }

    /// <summary>
    /// The splash prefab is made visible, unlike Particles, which adds no renderer.
    /// </summary>
    static GameObject Splash() => Add<WaterSplash>(Seen(Prefab("splash"))).gameObject;

    static GameObject Particles(string name) => Add<ParticleDestroyer>(Prefab(name)).gameObject;

    /// <summary>
    /// A visible, inactive prefab with a collider and its atlas tile counts.
    /// </summary>
    static GameObject Creature(string name, int tileX, int tileY)
    {
        var creature = Add<NPCAnimator>(Seen(Prefab(name)));
        Add<Collider>(creature.gameObject);
        creature.tileX = tileX;
        creature.tileY = tileY;
        return creature.gameObject;
    }

    /// <summary>
    /// Every explosion prefab is given 4 by 2 tiles.
    /// </summary>
    static GameObject Explosion(string name)
    {
        var explosion = Add<NPCExplosion>(Seen(Prefab(name)));
        explosion.tileX = 4;
        explosion.tileY = 2;
        return explosion.gameObject;
    }

    /// <summary>
    /// The 24 by 15 fader lies at y 19, one unit under the camera at y 20. Everything else built
    /// here is lower, at most y 5.6.
    /// </summary>
    static void Fader() => Add<StartFaderPlane>(Seen(Obj("fader", 0, 19, 0, null, 24, 15)));

    /// <summary>A flat object with a collider, to be tapped.</summary>
    static GameObject Button(string name, float x, float z, float width, float depth, GameObject parent = null, float y = 0.5f)
    {
        // Default y is 0.5. The point is a world point even with a parent (see Obj).
        var button = Obj(name, x, y, z, parent, width, depth);
        Add<Collider>(button);
        return button;
    }

    /// <summary>
    /// The trigger is tagged with its own name, lies at y 0.5, and is a unit cube unless given a
    /// width or depth.
    /// </summary>
    static GameObject Trigger(string name, float x, float z, float width = 1, float depth = 1)
    {
        var trigger = Obj(name, x, 0.5f, z, null, width, depth);
        trigger.tag = name;
        Add<Collider>(trigger).isTrigger = true;
        return trigger;
    }

    /// <summary>A prefab: kept inactive, copied by Instantiate.</summary>
    static GameObject Prefab(string name)
    {
        // While it is inactive, the engine neither wakes nor updates its scripts, and
        // GameObject.Find and the tag lookups skip it. Instantiate sets the copy's root active.
        var prefab = Obj(name, 0, 0, 0);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>An object at a world point; given a width or depth, it is a flat plate of that size.</summary>
    static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, float width = 1, float depth = 1)
    {
        var o = new GameObject(name);
        // The parent is set before the position, so the next line's point is taken as a world
        // point.
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, z);
        // Width 1 with depth 1 gives a unit cube; any other size gives a plate 0.1 thick. For
        // example, width 20 and depth 12 give (20, 0.1, 12), and a one-by-one plate cannot be
        // asked for.
        o.transform.localScale = new Vector3(width, width == 1 && depth == 1 ? 1 : 0.1f, depth);
        return o;
    }

    static T Add<T>(GameObject o) where T : Component, new() => o.AddComponent<T>();

    static GameObject Seen(GameObject o)
    {
        // Each visible object gets its own material, named after the object; show prints its
        // colour and texture.
        Add<Renderer>(o).material = new Material { name = o.name };
        return o;
    }

    static GameObject Text(GameObject o, string text)
    {
        Add<TextMesh>(o).text = text;
        return o;
    }

    /// <summary>
    /// A 1 by 1 texture; only its name tells it apart, and show prints that name.
    /// </summary>
    static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };

    /// <summary>
    /// A mono clip at 44100 Hz, truncated to whole samples: 0.3 s gives 13230, 0.5 s gives 22050,
    /// and 0.8 s gives 35280.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
}
