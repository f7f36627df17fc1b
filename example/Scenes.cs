/*
 * Builds the two scenes in code. Register hands Menu and Level to the engine as the builders for
 * scenes 0 and 1. Each builder makes game objects through Make, adds colliders, labels and the
 * game's scripts, and fills the fields those scripts read. Objects meant to be copied at run time,
 * such as lasers, effects, enemies and projectiles, pass through Engine.Prefab and are handed to
 * the scripts that spawn them. Both scenes call Music and Ship, so the audio objects, controls,
 * ship and camera exist in each. Level sets the static explosion before its first Enemy call,
 * because Enemy hands it to every enemy it builds.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes the engine would load from its scene files: scene 0 the main menu, scene 1 the level.
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Level);
    }

    /// <summary>
    /// The default tag Untagged keeps an object out of the report's tag counts. The position is set
    /// after the parent, so x and y are relative to the parent, or to the world when there is no
    /// parent.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Collider2D Circle(GameObject go, float radius)
    {
        var c = go.AddComponent<Collider2D>();
        c.radius = radius;
        return c;
    }

    /// <summary>
    /// Both shapes use one collider type: a positive size.x makes the collider a box, and its
    /// radius is then ignored.
    /// </summary>
    static Collider2D Box(GameObject go, float width, float height)
    {
        var c = go.AddComponent<Collider2D>();
        c.size = new Vector2(width, height);
        return c;
    }

    static Text Label(GameObject go, string text)
    {
        var t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// An effect is tagged with its own name and gets a DestroyOverTime with timeToDestroy 1 before
    /// it becomes a prefab.
    /// </summary>
    static GameObject Effect(string name)
    {
        var go = Make(name, name);
        go.AddComponent<DestroyOverTime>().timeToDestroy = 1;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Makes eight music sources, of which only track 0 starts audible, at volume 0.4, and twelve
    /// sound sources. The clip lengths, 60 and 0.5 seconds, bound how long each source reports
    /// isPlaying after Play.
    /// </summary>
    static void Music()
    {
        var bgm = Make("BGM", "BGM").AddComponent<BGMSingleton>();
        bgm.bgm = new AudioSource[8];
        for (int i = 0; i < 8; i++)
        {
            bgm.bgm[i] = bgm.gameObject.AddComponent<AudioSource>();
            bgm.bgm[i].clip = new AudioClip("Track " + i, 60);
            bgm.bgm[i].volume = i == 0 ? 0.4f : 0;
        }
        var sfx = Make("SFX", "SFX").AddComponent<MainSFXControllerScript>();
        sfx.audioClips = new AudioSource[12];
        for (int i = 0; i < 12; i++)
        {
            sfx.audioClips[i] = sfx.gameObject.AddComponent<AudioSource>();
            sfx.audioClips[i].clip = new AudioClip("Sound " + i, 0.5f);
        }
    }

    // The ship, its controls and the camera that follows it.
    static PlayerController Ship()
    {
        // Joystick, DPad and FireButton are separate top-level objects; the report lists whichever
        // of them are active as controls shown.
        var joystick = Make("Joystick").AddComponent<Joystick>();
        joystick.gameObject.AddComponent<CheckAndDisableMobile>();
        var dPad = Make("DPad").AddComponent<DPadController>();
        dPad.normalColor = new Color(1, 1, 1, 0.5f);
        dPad.selectedColor = new Color(1, 1, 1, 1);
        // The four button images are stored in Up, Down, Left, Right order, each as a child of the
        // DPad.
        dPad.buttons = new Image[4];
        string[] buttons = { "Up", "Down", "Left", "Right" };
        for (int i = 0; i < 4; i++) dPad.buttons[i] = Make(buttons[i], parent: dPad.transform).AddComponent<Image>();
        var fireButton = Make("FireButton");
        fireButton.AddComponent<FireButton>();
        fireButton.AddComponent<CheckForMobile>();

        var laser = Make("Laser", "Laser");
        Circle(laser, 0.2f);
        laser.AddComponent<LaserScript>().laserSpeed = 0.5f;
        Engine.Prefab(laser);

        // The ship stays at the origin, so on the menu it sits directly below the Play item at x
        // 0.
        var ship = Make("Ship", "Player");
        Circle(ship, 0.5f);
        var player = ship.AddComponent<PlayerController>();
        player.playerSpeed = 0.1f;
        player.joystick = joystick;
        player.dPad = dPad;
        player.laser = laser;
        player.particleBlood = Effect("Blood");
        // The shield starts hidden; the report adds "shield shown" once something activates it.
        player.shield = Make("Shield", parent: ship.transform);
        player.shield.SetActive(false);
        // Five muzzle points are placed relative to the ship: two at x ±0.3 and y 0.5, one at y
        // 0.6 on the centre line, and two wider at x ±0.6 and y 0.4.
        player.laser2 = Make("Muzzle2", x: -0.3f, y: 0.5f, parent: ship.transform).transform;
        player.laser3 = Make("Muzzle3", x: 0.3f, y: 0.5f, parent: ship.transform).transform;
        player.laser4 = Make("Muzzle4", y: 0.6f, parent: ship.transform).transform;
        player.laser5 = Make("Muzzle5", x: -0.6f, y: 0.4f, parent: ship.transform).transform;
        player.laser6 = Make("Muzzle6", x: 0.6f, y: 0.4f, parent: ship.transform).transform;

        // The camera carries both the shake that the report prints and the follow script, which
        // reads the same joystick and DPad as the ship.
        var camera = Make("Main Camera", "MainCamera");
        camera.AddComponent<CameraShake>();
        var follow = camera.AddComponent<FollowPlayerSimple>();
        follow.target = ship;
        follow.joystick = joystick;
        follow.dPad = dPad;
        follow.offsetLerpSpeed = 0.1f;
        follow.offsetX = 0.7f;
        follow.offsetY = 0.7f;
        return player;
    }

    // A menu item that a laser flying up from the row below hits; the row is 5 units above the start.
    static GameObject Item(string name, float x, string label)
    {
        // Items sit 3 units apart on x with boxes 2 units wide, which leaves a gap of 1 unit,
        // wider than the 0.4 across a laser's circle, so one laser cannot touch two items.
        var go = Make(name, x: x, y: 5);
        Box(go, 2, 1);
        // A null label adds an Image instead of a Text.
        if (label != null) Label(go, label);
        else go.AddComponent<Image>();
        return go;
    }

    static void Menu()
    {
        Music();
        Make("FadeIn").AddComponent<Image>().gameObject.AddComponent<BlackoutEnterScene>();
        var player = Ship();

        var mainScreen = Make("MainScreen").AddComponent<Animator>();
        var optionsScreen = Make("OptionsScreen").AddComponent<Animator>();
        // These two colours are shared by the hitColor and normalColor of every item that has
        // them.
        Color hit = new Color(1, 0, 0), normal = new Color(1, 1, 1);

        // The layout along y 5 is HighscoreExit -6, HighscoreList -3, Play 0, Options 3,
        // OptionsExit 6, MusicMute 9, SoundUp 12, SoundDown 15 and Controls 18.
        var play = Item("Play", 0, "Play").AddComponent<PlayTrigger>();
        play.blackout = Make("PlayBlackout").AddComponent<SpriteRenderer>();
        play.hitColor = hit;
        play.normalColor = normal;

        var options = Item("Options", 3, "Options").AddComponent<OptionsLaserHit>();
        // The options items and the high score items all hold the same two screen animators, whose
        // flags the report prints.
        options.mainScreenAnim = mainScreen;
        options.optionsScreenAnim = optionsScreen;

        var optionsExit = Item("OptionsExit", 6, "Back").AddComponent<OptionsExit>();
        optionsExit.mainScreenAnim = mainScreen;
        optionsExit.optionsScreenAnim = optionsScreen;
        optionsExit.hitColor = hit;
        optionsExit.normalColor = normal;

        var mute = Item("MusicMute", 9, null).AddComponent<BGMVolumeTrigger>();
        mute.check = Label(Make("MusicCheck", parent: mute.transform), "✓").gameObject;
        mute.hitColor = hit;
        mute.normalColor = normal;
        Make("MusicSlider").AddComponent<Slider>().gameObject.AddComponent<BGMOptionsSlider>();

        var soundUp = Item("SoundUp", 12, null).AddComponent<MainSFXVolumeTrigger>();
        // Only SoundUp sets volumeUp; SoundDown keeps the default false.
        soundUp.volumeUp = true;
        var soundDown = Item("SoundDown", 15, null).AddComponent<MainSFXVolumeTrigger>();
        foreach (var sound in new[] { soundUp, soundDown })
        {
            sound.hitColor = hit;
            sound.normalColor = normal;
        }
        Make("SoundSlider").AddComponent<Slider>().gameObject.AddComponent<MainSFXOptionsSlider>();

        // The switch is given the joystick and DPad game objects, not their components.
        var controlSwitch = Make("ControlSwitch").AddComponent<JoystickDPadSwitch>();
        controlSwitch.joystick = player.joystick.gameObject;
        controlSwitch.dPad = player.dPad.gameObject;
        var controls = Item("Controls", 18, null).AddComponent<JoystickDPadOptions>();
        controls.joystickDPadText = Label(Make("ControlsText", parent: controls.transform), "");
        controls.joystickDPadSwitch = controlSwitch;
        controls.hitColor = hit;
        controls.normalColor = normal;

        Make("EraseButton").AddComponent<DeletePlayerPrefs>();

        // One leaderboard object is shared by the champion text, the lowest score check and the
        // high score panel.
        var highscores = Make("Highscores").AddComponent<HighscoresDreamlo>();
        highscores.privateCode = "private-code";
        highscores.publicCode = "public-code";
        var champion = Make("GrandChampion").AddComponent<GrandChampionText>();
        champion.highscoresDreamlo = highscores;
        champion.nameText = Label(Make("ChampionName", parent: champion.transform), "");
        champion.scoreText = Label(Make("ChampionScore", parent: champion.transform), "");
        Make("LowestHighscore").AddComponent<CheckLowestHighscoreForLeaderboard>().highscoresDreamlo = highscores;
        Label(Make("NewHighscore", "Highscore"), "new high score");

        // The panel is tagged HighscoreGet and holds 20 rows, Name1 to Name20 and Score1 to
        // Score20.
        var panel = Make("HighscorePanel", "HighscoreGet").AddComponent<SetHighScoreText>();
        panel.highscoresDreamlo = highscores;
        panel.nameTexts = new Text[20];
        panel.scoreTexts = new Text[20];
        for (int i = 0; i < 20; i++)
        {
            panel.nameTexts[i] = Label(Make("Name" + (i + 1), parent: panel.transform), "");
            panel.scoreTexts[i] = Label(Make("Score" + (i + 1), parent: panel.transform), "");
        }

        // Both the list item and its exit hold the panel object, next to the two screen animators.
        var list = Item("HighscoreList", -3, "High scores").AddComponent<GetHighscoreList>();
        list.highscoreGet = panel.gameObject;
        list.mainScreenAnim = mainScreen;
        list.optionsScreenAnim = optionsScreen;
        list.hitColor = hit;
        list.normalColor = normal;

        var listExit = Item("HighscoreExit", -6, "Back").AddComponent<HighscoreExitMainScreen>();
        listExit.highscoreGet = panel.gameObject;
        listExit.mainScreenAnim = mainScreen;
        listExit.optionsScreenAnim = optionsScreen;
        listExit.hitColor = hit;
        listExit.normalColor = normal;
    }

    // An enemy: a body tagged Enemy and a range trigger child whose AI moves the body.
    static GameObject Enemy(string name, int health, float exp, float size, GameObject projectile, GameObject secondary, int extra)
    {
        // The body is tagged Enemy and has a SpriteRenderer, which the report reads for the
        // enemy's colour.
        var go = Make(name, "Enemy");
        go.AddComponent<SpriteRenderer>();
        // A size above 1 gives a size-by-size box and anything smaller gives a circle of radius
        // 0.5, so Chaser, Turret and Whipper are circles, while BigSquare, the bosses and the
        // guards are boxes.
        if (size > 1) Box(go, size, size);
        else Circle(go, 0.5f);
        var controller = go.AddComponent<EnemyController>();
        controller.health = health;
        controller.exp = exp;
        controller.color = new Color(1, 1, 1);
        controller.hitColor = new Color(1, 0, 0);
        // explosion must already be set here; Level sets it before its first Enemy call.
        controller.particleExplosion = explosion;
        // The range child, a circle of radius 8, carries the AI, which is given the body as
        // enemyTrans to move.
        var range = Make("Range", parent: go.transform);
        Circle(range, 8);
        // Without a projectile the enemy gets EnemyAI; with one it gets EnemyAIShoot.
        if (projectile == null)
        {
            var ai = range.AddComponent<EnemyAI>();
            ai.enemySpeed = 0.05f;
            ai.attackRate = 2;
            ai.attackCharge = 1;
            ai.attackDuration = 0.5f;
            ai.attackSpeed = 0.1f;
            ai.enemyTrans = go;
        }
        else
        {
            var ai = range.AddComponent<EnemyAIShoot>();
            ai.enemySpeed = 0.02f;
            ai.attackRate = 2;
            ai.attackCharge = 0.5f;
            ai.attackDuration = 1;
            ai.projectileFireRate = 0.3f;
            ai.projectile = projectile;
            ai.secondaryProjectile = secondary;
            // The secondary projectile is flagged for extra shots only when one is given.
            ai.secondaryProjectileOnExtra = secondary != null;
            ai.extraProjectiles = extra;
            // Places two muzzles half the size to either side: size 2 puts them at x -1 and 1, and
            // size 3 at -1.5 and 1.5.
            ai.extraProjectileTransforms = new[] { Make("Muzzle1", x: -size / 2, parent: go.transform).transform, Make("Muzzle2", x: size / 2, parent: go.transform).transform };
            ai.enemyTrans = go;
        }
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Projectiles are tagged Enemy too and get a body, a circle of radius 0.3 and timeToDestroy 3.
    /// </summary>
    static GameObject Projectile(string name)
    {
        var go = Make(name, "Enemy");
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        Circle(go, 0.3f);
        go.AddComponent<DestroyOverTime>().timeToDestroy = 3;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Shared between Level and Enemy, and set in Level before any enemy is built.
    /// </summary>
    static GameObject explosion;

    static void Level()
    {
        Music();
        explosion = Effect("Explosion");

        // Health starts at 3, and expToLvl_ holds eight thresholds, from 4 up to 64.
        var game = Make("GameController", "GameController").AddComponent<GameController>();
        game.health = 3;
        game.expToLvl_ = new float[] { 4, 8, 12, 16, 24, 32, 48, 64 };
        var botLaser = Make("BotLaser", "Laser");
        botLaser.AddComponent<Rigidbody2D>();
        Circle(botLaser, 0.2f);
        botLaser.AddComponent<LaserHelperBot>();
        botLaser.AddComponent<DestroyOverTime>().timeToDestroy = 1;
        Engine.Prefab(botLaser);
        var bots = new GameObject[2];
        for (int i = 1; i <= 2; i++)
        {
            // HelperBot1 sits at x 2 and HelperBot2 at x -2; both are children of the game
            // controller and start inactive.
            var bot = bots[i - 1] = Make("HelperBot" + i, x: i == 1 ? 2 : -2, parent: game.transform);
            var helper = bot.AddComponent<PlayerHelperBot>();
            helper.laserBot = botLaser;
            helper.rateOfFire = 0.3f;
            helper.axis = Vector3.forward;
            helper.laserSpeed = 3;
            helper.radiusSpeed = 10;
            bot.SetActive(false);
        }
        game.helperBot1 = bots[0];
        game.helperBot2 = bots[1];

        var gameOver = Make("GameOver", "GameOver");
        gameOver.AddComponent<RestartGame>();
        Label(Make("GameOverText", parent: gameOver.transform), "Game Over");
        var ad = Make("Ad", "Ad");
        ad.AddComponent<WatchAd>();
        ad.AddComponent<AdController>();
        var blackout = Make("Blackout", "Blackout");
        blackout.AddComponent<Image>();
        blackout.AddComponent<BlackoutEnterScene>().timer = 2;

        var hearts = Make("Hearts", "Hearts").AddComponent<HeartsController>();
        // Makes nine heart objects, Heart1 to Heart9; the report counts the active ones.
        hearts.hearts = new GameObject[9];
        for (int i = 0; i < 9; i++) hearts.hearts[i] = Make("Heart" + (i + 1), parent: hearts.transform);
        Make("ExpBar", "ExpBar").AddComponent<Image>();
        // The message label starts disabled, so the report's text lines leave it out until it is
        // enabled.
        Label(Make("Message", "Message"), "Evolved!").enabled = false;
        var player = Ship();
        var controls = Make("ControlSwitch").AddComponent<JoystickDPadSwitch>();
        controls.joystick = player.joystick.gameObject;
        controls.dPad = player.dPad.gameObject;

        var shot = Projectile("Shot");
        var colors = shot.AddComponent<EnemyProjectile>();
        colors.projectileSpeed = 400;
        colors.colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
        var whip = Projectile("Whip");
        whip.AddComponent<EnemyWhip>().projectileSpeed = 400;

        var ground = Make("Ground").AddComponent<PerlinNoise>();
        ground.gameObject.AddComponent<Renderer>();
        ground.tree = Engine.Prefab(Make("Tree", "Tree"));
        ground.tree2 = Engine.Prefab(Make("Tree2", "Tree"));
        ground.cactus = Engine.Prefab(Make("Cactus", "Cactus"));
        // The arguments are name, health, exp, size, projectile, secondary and extra. Chaser has 2
        // health, 5 exp and no projectile; Turret shoots single shots; BigSquare is a 2-unit box
        // with 2 extra projectiles; Whipper adds the whip as its secondary projectile.
        ground.enemy1 = Enemy("Chaser", 2, 5, 1, null, null, 0);
        ground.enemy2 = Enemy("Turret", 3, 8, 1, shot, null, 0);
        ground.enemy3 = Enemy("BigSquare", 6, 15, 2, shot, null, 2);
        ground.enemy4 = Enemy("Whipper", 4, 12, 1, shot, whip, 1);

        var portal = Make("Portal", "Portal");
        Circle(portal, 1);
        portal.AddComponent<PlayerEnterPortal>();
        Engine.Prefab(portal);
        var bosses = Make("BossPlacer").AddComponent<PlaceBoss>();
        bosses.boss = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Boss i has 10 + 5i health, from 10 for Boss0 up to 45 for Boss7. Boss0 and Boss4 get
            // the whip, extra runs 2, 1, 0 repeating, and every boss drops the portal.
            bosses.boss[i] = Enemy("Boss" + i, 10 + 5 * i, 40, 3, shot, i % 4 == 0 ? whip : null, 2 - i % 3);
            bosses.boss[i].GetComponent<EnemyController>().itemDrop = portal;
        }
        bosses.bossNoPortal = new GameObject[6];
        // Guard i has 8 + 2i health, from 8 to 18. Guard3 to Guard5 get the whip, and extra runs
        // 0, 1, 2 twice.
        for (int i = 0; i < 6; i++) bosses.bossNoPortal[i] = Enemy("Guard" + i, 8 + 2 * i, 20, 2, shot, i >= 3 ? whip : null, i % 3);
        // The three boss start points are (0, 24), (24, 0) and (-20, -20).
        bosses.bossStartTransforms = new[]
        {
            Make("BossStart1", y: 24).transform, Make("BossStart2", x: 24).transform, Make("BossStart3", x: -20, y: -20).transform
        };

        var packs = Make("HealthPlacer").AddComponent<PlaceHealthPacks>();
        packs.heartPack = Make("HeartPack", "HeartPack");
        Circle(packs.heartPack, 0.5f);
        packs.heartPack.AddComponent<HeartPackPickup>().healthValue = 1;
        Engine.Prefab(packs.heartPack);

        // A circle of radius 12 at the origin, where the ship starts, that carries
        // DestroyAroundPlayerStart.
        Circle(Make("SafeZone"), 12).gameObject.AddComponent<DestroyAroundPlayerStart>();
        // The Moon starts 3 units right of the Beacon at (0, 10), and both the Moon and the Beacon
        // are given the z axis to turn about.
        var moon = Make("Moon", x: 3, y: 10).AddComponent<RevolveAroundCenterPoint>();
        moon.center = Make("Beacon", y: 10).transform;
        moon.axis = Vector3.forward;
    }
}
