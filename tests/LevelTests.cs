/*
 * Runs the level scene and checks generation, enemies, combat, health, levelling, stage change and
 * restart by advancing frames with commands and inspecting live objects. Each test starts its own
 * scene, usually seeding the random generator first so the layout repeats. Tests move objects or
 * set GameController fields directly to reach a state quickly. The helpers find active clones by
 * name, capture console output and count distinct lasers. They also recompute the ground noise at
 * an object's position so placement can be checked against the terrain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Read fresh on each use because a scene load can destroy or replace the controller.
    /// </summary>
    static GameController Gc { get { return GameController.gameController; } }

    static GameObject Ship { get { return GameObject.FindGameObjectWithTag("Player"); } }

    /// <summary>
    /// Only active objects count, so disabled clones are ignored.
    /// </summary>
    static List<GameObject> Named(string name) { return Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToList(); }

    /// <summary>
    /// Moves the first active chaser to a chosen spot so the test decides where it starts.
    /// </summary>
    static GameObject Chaser(float x, float y)
    {
        GameObject chaser = Named("Chaser(Clone)")[0];
        chaser.transform.position = new Vector3(x, y, 0);
        return chaser;
    }

    /// <summary>
    /// Restores Console.Out in finally even if run throws. Debug.Log output, such as the vibration
    /// and ad messages, ends up in the returned text.
    /// </summary>
    static string Output(Action run)
    {
        var writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try { run(); }
        finally { Console.SetOut(console); }
        return writer.ToString();
    }

    /// <summary>
    /// Fires once per frame and collects every laser clone in a set, so a laser alive across
    /// several frames counts once. The result measures fire rate: 20 lasers in 40 frames is one
    /// every second frame. The trailing wait lets the lasers expire.
    /// </summary>
    static int LasersFired(int frames)
    {
        var seen = new HashSet<GameObject>();
        for (int i = 0; i < frames; i++)
        {
            Game.Run("Fire1");
            seen.UnionWith(Named("Laser(Clone)"));
        }
        Game.Run("wait 20");
        return seen.Count;
    }

    /// <summary>
    /// True on a grid of 8 units offset by 128. For example, x = -120 gives (-120 + 128) % 8 == 0.
    /// </summary>
    static bool OnGrid(GameObject o) { return (o.transform.position.x + 128) % 8 == 0 && (o.transform.position.y + 128) % 8 == 0; }

    /// <summary>
    /// Recomputes the ground's Perlin value at o by mapping x and y from -128..128 onto 0..20 and
    /// adding the ground's offsets. For example, x = 0 gives 128 / 256 * 20 = 10. White's grayscale
    /// is 1, so the product is the noise itself.
    /// </summary>
    static float Gray(GameObject o)
    {
        var ground = Game.Find<PerlinNoise>("Ground");
        return new Color(1, 1, 1).grayscale * Mathf.PerlinNoise((o.transform.position.x + 128) / 256 * 20 + ground.offsetX, (o.transform.position.y + 128) / 256 * 20 + ground.offsetY);
    }

    [Fact]
    public void LaserIntoPlayFadesInAndLoadsLevelAfterTimer()
    {
        Game.Start(0);
        Game.Run("Fire1\nwait 30");
        // Thirty frames into the fade the blackout is partly opaque. The level is still unloaded
        // about 100 frames after the shot and loaded twelve frames later.
        float alpha = Host.All<PlayTrigger>().First().blackout.color.a;
        Assert.InRange(alpha, 0.1f, 0.9f);
        Game.Run("wait 70");
        Assert.Equal(0, Engine.scene);
        Game.Run("wait 12");
        Assert.Equal(1, Engine.scene);
        Assert.NotNull(Gc);
    }

    [Fact]
    public void LevelPlacesTerrainEnemiesBossAndPacksAndClearsTheStart()
    {
        Game.Start(1);
        // Seed 6 fixes the layout, so the noise bands below hold for these exact placements.
        Game.Run("seed 6\nwait 1");
        var chasers = Named("Chaser(Clone)");
        Assert.NotEmpty(chasers);
        // Chasers sit on grid points inside a narrow noise band, and trees sit in a lower band.
        // Stage 0 places no turrets.
        Assert.All(chasers, c => Assert.True(OnGrid(c) && Gray(c) > 0.45f && Gray(c) < 0.49f));
        Assert.All(Named("Tree(Clone)"), t => Assert.True(OnGrid(t) && Gray(t) > 0.1f && Gray(t) < 0.2f));
        Assert.Empty(Named("Turret(Clone)"));
        var starts = Host.All<PlaceBoss>().First().bossStartTransforms.Select(t => (Vector2)t.position);
        // The single boss stands on one of PlaceBoss's start transforms.
        Assert.Contains((Vector2)Named("Boss0(Clone)").Single().transform.position, starts);
        Assert.Equal(2, Named("HeartPack(Clone)").Count);
        // No enemy is left within 12 units of the origin.
        Assert.DoesNotContain(Engine.objects, o => o.tag == "Enemy" && o.transform.position.magnitude < 12);
    }

    [Fact]
    public void LaterStageAddsShootersMirrorsBossesAndDropsPacks()
    {
        Game.Start(1);
        // Set before the first frame so generation uses stage 6.
        Gc.stage = 6;
        Game.Run("seed 6\nwait 1");
        Assert.NotEmpty(Named("Turret(Clone)"));
        Assert.NotEmpty(Named("BigSquare(Clone)"));
        // At this stage some chasers also come from a higher noise band than at stage 0.
        Assert.Contains(Named("Chaser(Clone)"), c => Gray(c) > 0.78f && Gray(c) < 0.79f);
        var guards = Named("Guard0(Clone)");
        Assert.Equal(2, guards.Count);
        Vector2 start = guards[0].transform.position;
        Assert.Contains(start, Host.All<PlaceBoss>().First().bossStartTransforms.Select(t => (Vector2)t.position));
        // The boss is placed at the negation of the first guard's start. For example, a guard at
        // (40, -16) puts Boss6 at (-40, 16).
        Assert.Equal(-start, (Vector2)Named("Boss6(Clone)").Single().transform.position);
        // Stage 6 drops no heart packs.
        Assert.Empty(Named("HeartPack(Clone)"));
    }

    [Fact]
    public void ChaserChasesTintsWhileChargingThenDashesIntoShip()
    {
        Game.Start(1);
        Game.Run("seed 3\nwait 6");
        GameObject chaser = Chaser(0, 8);
        Game.Run("wait 110");
        // After 110 frames the chaser has closed to about 3 units, is tinted with full green and
        // partial blue, and has not hit yet. The dash costs one heart within the next 60 frames.
        Assert.InRange(chaser.transform.position.y, 2.5f, 3.5f);
        Color tint = chaser.GetComponent<SpriteRenderer>().color;
        Assert.Equal(1, tint.g);
        Assert.InRange(tint.b, 0.1f, 0.95f);
        Assert.Equal(3, Gc.health);
        Game.Run("wait 60");
        Assert.Equal(2, Gc.health);
    }

    [Fact]
    public void ShooterFiresAtShipWithWhipsThatComeBack()
    {
        Game.Start(1);
        Game.Run("seed 3\nwait 6");
        GameObject boss = Named("Boss0(Clone)")[0];
        boss.transform.position = new Vector3(0, 8, 0);
        Game.Run("wait 145");
        GameObject shot = Named("Shot(Clone)").Single();
        // The shot heads downward faster than 7 units per second, and its color is one of
        // EnemyProjectile's colors.
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.y < -7);
        Assert.Contains(shot.GetComponent<SpriteRenderer>().color, shot.GetComponent<EnemyProjectile>().colors);
        var whips = Named("Whip(Clone)");
        // There is exactly one whip on each side of the boss, both moving down at first. Fifty
        // frames later both move up faster than 20, so they come back.
        Assert.Equal(new[] { -1, 1 }, whips.Select(w => Math.Sign(w.transform.position.x - boss.transform.position.x)).OrderBy(x => x));
        Assert.All(whips, w => Assert.True(w.GetComponent<Rigidbody2D>().velocity.y < 0));
        Game.Run("wait 50");
        Assert.All(whips, w => Assert.True(w.GetComponent<Rigidbody2D>().velocity.y > 20));
    }

    [Fact]
    public void LaserHitsFlashAndScoreThenKillPaysExpAndExplodes()
    {
        Game.Start(1);
        Game.Run("seed 3\nwait 6");
        GameObject chaser = Chaser(0, 5);
        Game.Run("Fire1\nwait 12");
        // The first hit leaves the chaser 1 health, flashes it pure red and scores 1. The kill
        // pays 5 exp, brings the score to 27, plays SFX clip 3 and leaves one explosion that is
        // gone within 50 frames.
        Assert.Equal(1, chaser.GetComponent<EnemyController>().health);
        Assert.Equal(new Color(1, 0, 0), chaser.GetComponent<SpriteRenderer>().color);
        Assert.Equal(1, Gc.score);
        Game.Run("Fire1\nwait 12");
        // Uses == null because a destroyed Unity object compares equal to null while the reference
        // itself remains.
        Assert.True(chaser == null);
        Assert.Equal(5, Gc.exp);
        Assert.Equal(27, Gc.score);
        Assert.True(MainSFXControllerScript.sFXSingleton.audioClips[3].isPlaying);
        Assert.Single(Named("Explosion(Clone)"));
        Game.Run("wait 50");
        Assert.Empty(Named("Explosion(Clone)"));
    }

    [Fact]
    public void HitCostsHeartShakesVibratesResetsAndShieldsThenGameOver()
    {
        string prefs = Path.GetTempFileName();
        // Vibration is switched on in the preferences file before the scene reads it, so the hit
        // prints the vibration length.
        File.WriteAllText(prefs, "Vibrate\t1\n");
        Game.Start(1, prefs);
        Game.Run("seed 3\nwait 151");
        GameObject chaser = Named("Chaser(Clone)")[0];
        Ship.transform.position = chaser.transform.position;
        // Touching the chaser costs one heart, hides one heart icon, shakes the camera, vibrates
        // for 500 ms and puts the ship back at the origin.
        string printed = Output(() => Game.Run("wait 1"));
        Assert.Contains("Vibrate 500 ms", printed);
        Assert.Equal(2, Gc.health);
        Assert.Equal(2, Game.Find<HeartsController>("Hearts").hearts.Count(h => h.activeInHierarchy));
        Assert.True(Game.Find<CameraShake>("Main Camera").shakeDuration > 0);
        Assert.Equal(Vector3.zero, Ship.transform.position);
        Ship.transform.position = chaser.transform.position;
        // A second touch straight away costs nothing, so the ship is protected right after a hit.
        Game.Run("wait 1");
        Assert.Equal(2, Gc.health);
        Ship.transform.position = Vector3.zero;
        Gc.health = 1;
        // After 150 frames away from the chaser the protection is over. With health at 1 the next
        // touch removes the ship and shows GameOver.
        Game.Run("wait 150");
        Ship.transform.position = chaser.transform.position;
        Game.Run("wait 1");
        Assert.Null(Ship);
        Assert.NotNull(Engine.Find("GameOver"));
    }

    [Fact]
    public void HeartPackAddsHealthAndHearts()
    {
        Game.Start(1);
        Game.Run("seed 3\nwait 1");
        GameObject pack = Named("HeartPack(Clone)")[0];
        // Putting the pack on the ship picks it up: health and visible hearts go from 3 to 4, and
        // the pack is destroyed.
        pack.transform.position = Ship.transform.position;
        Game.Run("wait 1");
        Assert.Equal(4, Gc.health);
        Assert.Equal(4, Game.Find<HeartsController>("Hearts").hearts.Count(h => h.activeInHierarchy));
        Assert.True(pack == null);
    }

    [Fact]
    public void ExpPastEachThresholdEvolvesShipWakesBotsAndFillsBar()
    {
        Game.Start(1);
        Game.Run("wait 1");
        var bgm = BGMSingleton.bGMSingleton.bgm;
        // Exp 4 reaches level 1, shows the message and brings track 4 to full volume. Pausing and
        // resuming the music restores that volume.
        Gc.exp = 4;
        Game.Run("wait 1");
        Assert.Equal(1, Gc.currentLvl);
        Assert.True(Game.Find<Text>("Message").enabled);
        Assert.Equal(1, bgm[4].volume);
        Game.Run("send BGM ChangePause\nwait 1\nsend BGM ChangePause\nwait 1");
        Assert.Equal(1, bgm[4].volume);
        // Exp 14 reaches level 3 with evolution 3 and the bar half full. Forty frames of firing
        // yield 20 lasers.
        Gc.exp = 14;
        Game.Run("wait 60");
        Assert.Equal(3, Gc.currentLvl);
        Assert.Equal(3, Ship.GetComponent<PlayerController>().evolution);
        Assert.Equal(0.5f, Game.Find<Image>("ExpBar").fillAmount, 2);
        Assert.Equal(20, LasersFired(40));
        Assert.False(Gc.helperBot1.activeInHierarchy);
        // The helper bots wake one at a time: exp 16 wakes the first and exp 24 the second.
        Gc.exp = 16;
        Game.Run("wait 1");
        Assert.True(Gc.helperBot1.activeInHierarchy);
        Assert.False(Gc.helperBot2.activeInHierarchy);
        // At this level only tracks 0, 3 and 6 are audible, at 0.3, 1 and 0.8.
        Assert.Equal(new[] { 0.3f, 0, 0, 1, 0, 0, 0.8f, 0 }, bgm.Select(b => b.volume));
        Gc.exp = 24;
        Game.Run("wait 1");
        Assert.True(Gc.helperBot2.activeInHierarchy);
        // Exp 64 reaches level 8 with the bar empty, and the fire rate rises to 25 lasers in 40
        // frames.
        Gc.exp = 64;
        Game.Run("wait 1");
        Assert.Equal(8, Gc.currentLvl);
        Assert.Equal(0, Game.Find<Image>("ExpBar").fillAmount);
        Assert.Equal(25, LasersFired(40));
    }

    [Fact]
    public void HelperBotsCircleShipAndFireAlongItsMotion()
    {
        Game.Start(1);
        Game.Run("wait 1");
        Gc.exp = 24;
        Game.Run("wait 2");
        Vector3 before = Gc.helperBot1.transform.position - Ship.transform.position;
        // While the ship moves right and fires, both bots stay about 2 units from it and the first
        // travels around it. Every bot laser flies right at 15 units per second with rotation 270,
        // the way the ship faces.
        Game.Run("right 5\nright Fire1 20");
        Vector3 after = Gc.helperBot1.transform.position - Ship.transform.position;
        Assert.InRange(after.magnitude, 1.8f, 2.2f);
        Assert.InRange((Gc.helperBot2.transform.position - Ship.transform.position).magnitude, 1.8f, 2.2f);
        Assert.True((after - before).magnitude > 1);
        var shots = Named("BotLaser(Clone)");
        Assert.NotEmpty(shots);
        Assert.All(shots, b => Assert.Equal(15, b.GetComponent<Rigidbody2D>().velocity.x, 2));
        Assert.All(shots, b => Assert.Equal(0, b.GetComponent<Rigidbody2D>().velocity.y, 2));
        Assert.All(shots, b => Assert.Equal(270, b.transform.eulerAngles.z));
        GameObject moon = Engine.Find("Moon");
        Vector3 start = moon.transform.position;
        Game.Run("wait 25");
        // The Moon stays 2 units from (0, 10) while its position changes.
        Assert.Equal(2, (moon.transform.position - new Vector3(0, 10, 0)).magnitude, 2);
        Assert.NotEqual(start, moon.transform.position);
    }

    [Fact]
    public void KilledBossPortalShieldsFadesAndLoadsNextStageKeepingState()
    {
        Game.Start(1);
        Game.Run("seed 3\nwait 6");
        GameObject boss = Named("Boss0(Clone)")[0];
        // With health 1, a single laser kills the boss, and the portal appears where it died.
        boss.GetComponent<EnemyController>().health = 1;
        boss.transform.position = new Vector3(0, 6, 0);
        Game.Run("Fire1\nwait 12");
        GameObject portal = Named("Portal(Clone)").Single();
        Assert.InRange((portal.transform.position - new Vector3(0, 6, 0)).magnitude, 0, 0.5f);
        Gc.health = 5;
        // Health is raised to 5 first, so the later comparison shows the stage change keeps these
        // values rather than resetting them.
        var kept = (Gc.health, Gc.score, Gc.exp, Gc.currentLvl);
        Ship.transform.position = portal.transform.position;
        Game.Run("wait 100");
        // During the fade the ship is shielded and the blackout is already largely opaque.
        Assert.True(Ship.GetComponent<PlayerController>().shield.activeInHierarchy);
        Assert.InRange(GameObject.FindGameObjectWithTag("Blackout").GetComponent<Image>().color.a, 0.5f, 1.5f);
        Game.Run("wait 102");
        // Stage 1 loads with a single GameController, Boss2 instead of Boss0, and turrets.
        Assert.Equal(1, Gc.stage);
        Assert.Equal(kept, (Gc.health, Gc.score, Gc.exp, Gc.currentLvl));
        Assert.Single(Host.All<GameController>());
        Assert.Single(Named("Boss2(Clone)"));
        Assert.Empty(Named("Boss0(Clone)"));
        Assert.NotEmpty(Named("Turret(Clone)"));
    }

    [Fact]
    public void RestartShowsAdResetsMusicAndDropsGameForMenu()
    {
        Game.Start(1);
        Game.Run("wait 1");
        Assert.Contains("Ad shown: rewardedVideoZone", Output(() => Game.Run("send Ad WatchAd")));
        GameController game = Gc;
        BGMSingleton.bGMSingleton.bgm[4].volume = 1;
        // Activating RestartGame's object directly reaches the restart without losing every heart.
        Host.All<RestartGame>().First().gameObject.SetActive(true);
        // Restart shows the ad again, resets track 4 to 0 and track 0 to 0.4, destroys the old
        // controller and returns to scene 0.
        Assert.Contains("Ad shown: rewardedVideoZone", Output(() => Game.Run("send GameOver RestartLevel\nwait 1")));
        Assert.Equal(0, BGMSingleton.bGMSingleton.bgm[4].volume);
        Assert.Equal(0.4f, BGMSingleton.bGMSingleton.bgm[0].volume);
        Assert.True(game == null);
        Assert.Equal(0, Engine.scene);
    }
}
