/*
 * Runs the menu scene and checks the fade-in, music and sound carrying into the level, ship
 * controls, the options screen and the settings kept in the preferences file. Menu buttons are
 * pressed by moving the ship and shooting them, and the constants hold those command sequences.
 * The settings tests call Game.Start twice on one preferences file, so the second run must read
 * back what the first saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Each sequence moves right for a set number of frames, turns up, fires at a button and waits
    /// for the hit. SoundDown fires twice.
    /// </summary>
    const string Mute = "right 90\nup\nFire1\nwait 10", SoundDown = "right 150\nup\nFire1\nwait 10\nFire1\nwait 10";
    const string Toggle = "right 180\nup\nFire1\nwait 10";

    /// <summary>
    /// Inactive objects with the tag are not counted.
    /// </summary>
    static int Count(string tag) { return Engine.objects.Count(o => o.tag == tag && o.activeInHierarchy); }

    [Fact]
    public void MenuFadesInPlaysTrackZeroAndKeepsMusicAndSoundIntoTheLevel()
    {
        Game.Start(0);
        Game.Run("wait 100");
        Image fade = Game.Find<Image>("FadeIn");
        // A hundred frames in, the fade is about halfway.
        Assert.InRange(fade.color.a, 0.45f, 0.55f);
        BGMSingleton music = BGMSingleton.bGMSingleton;
        MainSFXControllerScript sound = MainSFXControllerScript.sFXSingleton;
        Assert.Equal(0, music.trackNumber);
        Assert.True(music.bgm[0].isPlaying);
        // Firing from the start shoots the play trigger. After 120 frames the level is loaded with
        // the same music and sound objects, one of each, and track 0 still playing.
        Game.Run("Fire1\nwait 120");
        Assert.Equal(1, Engine.scene);
        Assert.Equal(0f, fade.color.a, 2);
        Assert.Same(music, Game.Find<BGMSingleton>("BGM"));
        Assert.Same(sound, Game.Find<MainSFXControllerScript>("SFX"));
        Assert.Equal(1, Count("BGM"));
        Assert.Equal(1, Count("SFX"));
        Assert.True(music.bgm[0].isPlaying);
    }

    [Fact]
    public void KeysDPadAndJoystickMoveAndTurnTheShipWhichFiresLasersTheWayItFaces()
    {
        Game.Start(0);
        Transform ship = Game.Find<Transform>("Ship"), camera = Game.Find<Transform>("Main Camera");
        Game.Run("right 20\nd 10");
        // Twenty frames right bring the ship to x = 3 facing 270. The camera trails behind and
        // catches up within 200 frames.
        Assert.Equal(3, ship.position.x, 3);
        Assert.Equal(270f, ship.eulerAngles.z);
        Assert.InRange(camera.position.x - ship.position.x, 0.1f, 3.5f);
        Game.Run("wait 200");
        Assert.Equal(3, camera.position.x, 1);
        Game.Run("send DPad UpButton\nwait 10\nsend DPad UpButtonOff\nwait");
        // Ten frames on the D-pad move the ship 1 unit up and turn it to 0. The joystick then
        // moves it 1 unit left and turns it to 90.
        Assert.Equal(1, ship.position.y, 3);
        Assert.Equal(0f, ship.eulerAngles.z);
        Game.Run("joystick -1 0\nwait 10\njoystick 0 0\nFire1\nwait 5");
        Assert.Equal(2, ship.position.x, 3);
        Assert.Equal(90f, ship.eulerAngles.z);
        // Five frames after the shot the laser is at x = -0.5, 2.5 units left of the ship at x =
        // 2, so it flies the way the ship faces.
        Assert.Equal(-0.5f, Game.Find<Transform>("Laser(Clone)").position.x, 3);
        Game.Run("wait 15");
        // Lasers are gone within 15 frames. Holding FireButtonOn for 3 frames produces exactly one
        // laser.
        Assert.Equal(0, Count("Laser"));
        Game.Run("send Ship FireButtonOn\nwait 3\nsend Ship FireButtonOff");
        Assert.Equal(1, Count("Laser"));
    }

    [Fact]
    public void ShootingOptionsOpensItAndShootingItsExitClosesIt()
    {
        Game.Start(0);
        Animator main = Game.Find<Animator>("MainScreen"), options = Game.Find<Animator>("OptionsScreen");
        Game.Run("right 30\nup\nFire1\nwait 10");
        // Both animators share the OptionsOpen flag, and a second shot at the same spot hits the
        // exit.
        Assert.True(main.GetBool("OptionsOpen") && options.GetBool("OptionsOpen"));
        Game.Run("right 30\nup\nFire1\nwait 10");
        Assert.False(main.GetBool("OptionsOpen") || options.GetBool("OptionsOpen"));
    }

    [Fact]
    public void MuteButtonPausesMusicHidesCheckAndIsReadNextRun()
    {
        string prefs = Path.GetTempFileName();
        Game.Start(0, prefs);
        // Muting pauses the music, zeroes every track, removes the check and sets the slider to 0.
        // The second Game.Start on the same file reads the mute back.
        Game.Run(Mute);
        BGMSingleton music = BGMSingleton.bGMSingleton;
        Assert.True(music.paused);
        Assert.All(music.bgm, b => Assert.Equal(0f, b.volume));
        Assert.Null(Engine.Find("MusicCheck"));
        Assert.Equal(0f, Game.Find<Slider>("MusicSlider").value);

        Game.Start(0, prefs);
        Game.Run("wait 2");
        music = BGMSingleton.bGMSingleton;
        Assert.True(music.paused);
        Assert.Null(Engine.Find("MusicCheck"));
        // Muting again resumes the music, restores the slider to 0.4 and saves MuteBGM as 0.
        Game.Run(Mute);
        Assert.False(music.paused);
        Assert.NotNull(Engine.Find("MusicCheck"));
        Assert.Equal(0.4f, Game.Find<Slider>("MusicSlider").value);
        Assert.Equal(0, PlayerPrefs.GetInt("MuteBGM"));

        Game.Run("send BGM ChangePause");
        Assert.True(music.paused);
        Game.Run("send BGM ChangePause");
        Assert.False(music.paused);
        // Shortening every clip to 0.1 s makes tracks end quickly. order records each change of
        // trackNumber, which runs 0 to 7 and wraps to 0.
        foreach (AudioSource track in music.bgm) track.clip.length = 0.1f;
        var order = new List<int>();
        for (int i = 0; i < 60; i++)
        {
            Game.Run("wait");
            if (order.Count == 0 || order[order.Count - 1] != music.trackNumber) order.Add(music.trackNumber);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 0 }, order.Take(9));
    }

    [Fact]
    public void SoundButtonsMoveEverySourceWithinZeroToOneAndTheNextRunRestoresIt()
    {
        string prefs = Path.GetTempFileName();
        Game.Start(0, prefs);
        Game.Run(SoundDown);
        // Two presses of the down button take every source from 1 to 0.8, 0.1 per press, and the
        // slider follows.
        Assert.All(MainSFXControllerScript.sFXSingleton.audioClips, s => Assert.Equal(0.8f, s.volume, 3));
        Assert.Equal(0.8f, Game.Find<Slider>("SoundSlider").value, 3);

        Game.Start(0, prefs);
        Game.Run("wait 2");
        Assert.All(MainSFXControllerScript.sFXSingleton.audioClips, s => Assert.Equal(0.8f, s.volume, 3));
        // Three presses of the up button go 0.8, 0.9, 1, and the third stays at 1, so volume never
        // exceeds 1.
        Game.Run("right 120\nup\nFire1\nwait 10\nFire1\nwait 10\nFire1\nwait 10");
        Assert.All(MainSFXControllerScript.sFXSingleton.audioClips, s => Assert.Equal(1f, s.volume));
        Assert.Equal(1f, PlayerPrefs.GetFloat("SFXVolume", 0));
    }

    [Fact]
    public void ControlsToggleSwitchesJoystickAndDPadAndTheNextRunReadsIt()
    {
        string prefs = Path.GetTempFileName();
        Game.Start(0, prefs);
        Game.Run(Toggle);
        Assert.Equal("joystick", Game.Find<Text>("ControlsText").text);
        Assert.NotNull(Engine.Find("Joystick"));
        Assert.Null(Engine.Find("DPad"));

        Game.Start(0, prefs);
        Game.Run("wait 2");
        Assert.Equal("joystick", Game.Find<Text>("ControlsText").text);
        Assert.NotNull(Engine.Find("Joystick"));
        Assert.Null(Engine.Find("DPad"));
        Game.Run(Toggle);
        // The label for D-pad carries a leading space.
        Assert.Equal(" d-pad", Game.Find<Text>("ControlsText").text);
        Assert.NotNull(Engine.Find("DPad"));
        Assert.Null(Engine.Find("Joystick"));
    }

    [Fact]
    public void EraseButtonForgetsEveryPreference()
    {
        string prefs = Path.GetTempFileName();
        Game.Start(0, prefs);
        // Moves right 90, then 60 and 30 more, reaching the mute, sound-down and toggle positions
        // at 90, 150 and 180. That saves three preferences, and after erasing, the next run is
        // back to its defaults.
        Game.Run("right 90\nup\nFire1\nwait 10\nright 60\nup\nFire1\nwait 10\nright 30\nup\nFire1\nwait 10");
        Assert.Equal(3, PlayerPrefs.All.Count);
        Game.Run("send EraseButton DeleteAllPlayerPrefs");

        Game.Start(0, prefs);
        Game.Run("wait 2");
        Assert.False(BGMSingleton.bGMSingleton.paused);
        Assert.Equal(1f, MainSFXControllerScript.sFXSingleton.audioClips[0].volume);
        Assert.NotNull(Engine.Find("DPad"));
        Assert.Null(Engine.Find("Joystick"));
    }

    [Fact]
    public void MobileChecksLeaveTheControlsInPlace()
    {
        Game.Start(0);
        Game.Run("wait 2");
        // The fire button and D-pad are still present after the scene's mobile checks.
        Assert.NotNull(Engine.Find("FireButton"));
        Assert.NotNull(Engine.Find("DPad"));
    }
}
