/*
 * Each public builder runs inside Engine.Load while its loading flag is set. Components added here
 * are therefore not awoken until the whole scene exists, so every reference set through a field is
 * in place before the first Awake. Make creates objects that join the scene, while Tile goes
 * through Engine.Prefab, which keeps the stage's spawnable pieces out of the scene as templates.
 * Stage(n) returns a closure that wires the player, the tractor line, the camera and the tile
 * templates into GameController for level n. One GUISkin serves the menu and every pause menu.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds each scene in code when it loads, in place of the scene files: only the objects that the
/// scripts find by name or get through their fields. Art is placeholder sprites and clips that carry
/// only a name.
/// </summary>
static class Scenes
{
    static readonly GUISkin skin = new GUISkin();

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x and y are world coordinates. The parent
        // setter keeps the fresh object at world 0,0, and the position setter then converts the
        // given point into the parent's frame.
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GUIText Text(string name, float x, float y, string text = "")
    {
        // For screen text, the x and y passed here land on the transform and act as screen
        // fractions from 0 to 1.
        GUIText guiText = Make(name, x, y).AddComponent<GUIText>();
        guiText.text = text;
        return guiText;
    }

    /// <summary>AudioSource and AudioManager, each clip named after its field.</summary>
    static void Sounds(GameObject go)
    {
        go.AddComponent<AudioSource>();
        AudioManager manager = go.AddComponent<AudioManager>();
        // Reflection gives every public AudioClip field of AudioManager a clip named after the
        // field, so a new clip field is filled without a change here. Fields of other types are
        // left as they are.
        foreach (var field in typeof(AudioManager).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(manager, new AudioClip(field.Name));
    }

    public static void SplashScreen()
    {
        GameObject go = Make("SplashScreen");
        go.AddComponent<SpriteRenderer>();
        // The global:: prefix is needed because the method SplashScreen in this class would
        // otherwise hide the script type of the same name; MainMenu below has the same clash.
        var splash = go.AddComponent<global::SplashScreen>();
        splash.talsatorLogo = new Sprite("talsatorLogo");
        splash.teamLogo = new Sprite("teamLogo");
    }

    public static void MainMenu()
    {
        Sounds(Make("AudioManager"));
        GameObject bg = Make("MenuBg", 0, -10);
        bg.AddComponent<SpriteRenderer>();
        bg.AddComponent<Rotation>();
        GameObject title = Make("Title", 0, 2);
        title.AddComponent<SpriteRenderer>();
        GameObject menu = Make("MainMenu", 0.5f, 0.3f);
        menu.AddComponent<GUIText>().text = "Press any key";
        var script = menu.AddComponent<global::MainMenu>();
        script.newSkin = skin;
        script.menuBg = bg;
        script.title = title;
        script.leftGear = Make("LeftGear", -9, 0).AddComponent<Rotation>().transform;
        var right = Make("RightGear", 9, 0).AddComponent<Rotation>();
        // Only the right gear's Rotation has rotateForward cleared; the left gear keeps the
        // component's default.
        right.rotateForward = false;
        script.rightGear = right.transform;
        script.mainMenuText = Text("MainMenuText", 0.5f, 0.9f);
    }

    public static void FinalCredits()
    {
        var scrolling = Make("Credits", 0, -10).AddComponent<Scrolling>();
        scrolling.upperBound = 10;
        scrolling.thanksText = Text("ThanksText", 0.5f, 0.5f);
    }

    /// <summary>A template outside the scene with a box collider, as the stage's tile prefabs.</summary>
    static GameObject Tile(string name, float width, float height, bool trigger, int layer = 0)
    {
        // The template is left out of Engine.objects, so GameObject.Find cannot see it and its
        // scripts never receive messages. Only copies made with Instantiate join the scene and are
        // awoken.
        GameObject go = Engine.Prefab(name);
        go.layer = layer;
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Solid(string name)
    {
        // Walls and floors sit on layer 8, the bit that the player's nioLayer mask (1 << 8 = 256)
        // selects below.
        GameObject go = Tile(name, 1, 1, false, 8);
        go.tag = "Colliders";
        return go;
    }

    static Transform Hookable(string name, float width, float height)
    {
        // Hookable pieces sit on layer 10, matching the player's interactiveLayer mask 1 << 10 =
        // 1024. Hinges instead use layer 8 with walls and floors.
        GameObject go = Tile(name, width, height, false, 10);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<InteractorsBehaviour>();
        return go.transform;
    }

    static Transform Hinge(string name)
    {
        GameObject go = Tile(name, 2, 0.3f, false, 8);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<HingeJoint2D>();
        go.AddComponent<HingeBehaviour>();
        return go.transform;
    }

    /// <summary>
    /// The tile's script is added, and its Transform is returned because GameController's template
    /// fields are Transforms.
    /// </summary>
    static Transform With<T>(GameObject go) where T : Component, new() => go.AddComponent<T>().transform;

    /// <summary>
    /// Stage(n) is called once per stage at registration. The lambda it returns runs on every load
    /// of that scene, so a reload builds fresh objects and fresh templates for the same level
    /// number.
    /// </summary>
    public static Action Stage(int number) => () =>
    {
        Make("DynamicObjects");
        Text("GameoverText", 1.5f, 0.6f);
        Text("HintText", 0.5f, 0.85f);
        GUIText score = Text("ScoreText", 0.9f, 0.95f);

        GameObject player = Make("Player", -4.2f, 0.2f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.4f);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var playerScript = player.AddComponent<PlayerBehaviour>();
        // The particles are a template outside the scene, so they only show up if a copy is
        // instantiated.
        playerScript.particles = Engine.Prefab("DeathParticles").transform;
        playerScript.interactiveLayer.value = 1 << 10;
        playerScript.nioLayer.value = 1 << 8;

        // The tractor line is a child of the player, so it moves and turns with the player. Origin
        // and tractor are in turn children of the line.
        GameObject line = Make("tractorLine", -4.2f, 0.2f, player.transform);
        var tractor = line.AddComponent<TractorBehaviour>();
        tractor.origin = Make("tractorOrigin", -0.2f, 0.2f, line.transform);
        tractor.tractor = Make("tractor", -2.2f, 0.2f, line.transform);
        tractor.player = player;
        GameObject bullet = Tile("Bullet", 0.2f, 0.2f, true);
        // The bullet template is a kinematic trigger, so it is moved by its script rather than by
        // physics and only reports overlaps.
        bullet.AddComponent<Rigidbody2D>().isKinematic = true;
        bullet.AddComponent<BulletBehaviour>();
        tractor.bullet = bullet;

        GameObject cam = Make("Main Camera");
        cam.AddComponent<Camera>();
        var follow = cam.AddComponent<CameraBehaviour>();
        follow.gears = Make("Gears", 0, -14);
        follow.player = player.transform;
        // Children of the camera keep their offset from it as it follows the player.
        Make("starTarget", 5, 4, cam.transform);
        var fade = Make("Fade", 0, 0, cam.transform).AddComponent<FadeDestroy>();
        fade.gameObject.AddComponent<SpriteRenderer>();
        fade.destroy = false;

        GameObject controller = Make("GameController");
        Sounds(controller);
        // This line must come after Sounds(controller): audio returns the AudioSource that Sounds
        // added, and without it the assignment would fail on null.
        controller.audio.clip = new AudioClip("stageMusic");
        var game = controller.AddComponent<GameController>();
        controller.AddComponent<PauseMenu>().newSkin = skin;
        game.currentLevel = number;
        game.player = player.transform;
        game.scoreText = score;
        game.wall = Solid("Wall").transform;
        game.floor = Solid("Floor").transform;
        game.box = Hookable("Box", 1, 1);
        game.plankFlat = Hookable("PlankFlat", 2, 0.3f);
        game.plankStand = Hookable("PlankStand", 0.3f, 2);
        game.spikes = With<EnemyBehaviour>(Tile("Spikes", 1, 1, true));
        game.star = With<PickupStar>(Tile("Star", 0.8f, 0.8f, true));
        game.smallStar = With<PickupBehaviour>(Tile("SmallStar", 0.6f, 0.6f, true));
        GameObject door = Tile("Door", 1, 2, true);
        // The door's own AudioSource is added before PickupDoor, so it is already present once the
        // scene awakens.
        door.AddComponent<AudioSource>().clip = new AudioClip("portalEnd");
        game.door = With<PickupDoor>(door);
        game.leftHinge = Hinge("LeftHinge");
        game.rightHinge = Hinge("RightHinge");
        game.hint = With<HintBehaviour>(Tile("Hint", 1, 1, true));
    };
}
