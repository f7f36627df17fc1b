/*
 * Runs a scripted session of the game. Main builds the scene whose number is the first argument (0
 * when there is none) through Begin, passes each line of standard input to Command, and then
 * prints a final report from Show. Begin clears the engine, the held keys and the cached
 * preferences before it registers and loads the scenes, so preferences saved by an earlier run are
 * read again. A command either steps frames with some keys held, sets joystick axes, seeds the
 * random generator, calls a script method by name through Send, or prints the report. Input.held
 * is the state shared with the game's scripts, and Hold sets it only for the frames it steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: loads a scene, runs frames and feeds the input that standard input describes.
public static class Host
{
    /// <summary>
    /// The key and button names a plain command line may hold; any other word there is reported as
    /// an unknown command, and no frame runs.
    /// </summary>
    static readonly string[] keys = { "up", "down", "left", "right", "w", "a", "s", "d", "Fire1" };

    public static void Main(string[] args)
    {
        Begin(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
        Console.Write(Show());
    }

    public static void Begin(int scene)
    {
        Engine.Reset();
        Input.held.Clear();
        PlayerPrefs.Reload();
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    public static void Command(string line)
    {
        string[] words = Words(line);
        // Empty lines and lines whose first word starts with # are skipped, so scripts can carry
        // comments.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "wait":
                // "wait 10" steps 10 frames with nothing held; a bare "wait" steps one.
                Hold(new string[0], words.Length > 1 ? int.Parse(words[1]) : 1);
                break;
            case "joystick":
                // Sets both axes on every Joystick in the scene. The values parse with the
                // invariant culture, so "0.5" reads the same under any locale, and a line with
                // fewer than two values throws.
                foreach (Joystick joystick in All<Joystick>())
                {
                    joystick.Horizontal = float.Parse(words[1], CultureInfo.InvariantCulture);
                    joystick.Vertical = float.Parse(words[2], CultureInfo.InvariantCulture);
                }
                break;
            case "seed":
                UnityEngine.Random.InitState(int.Parse(words[1]));
                break;
            case "send":
                // "send Name Method a b" calls Method with the arguments "a" and "b"; quoting
                // keeps an argument that contains spaces together.
                Send(words[1], words[2], words.Skip(3).ToArray());
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                // A trailing number is the frame count: "up Fire1 5" holds up and Fire1 for 5
                // frames, "left" holds left for one, and "7" alone steps 7 frames with nothing
                // held.
                bool counted = int.TryParse(words[words.Length - 1], out int frames);
                string[] held = counted ? words.Take(words.Length - 1).ToArray() : words;
                string unknown = held.FirstOrDefault(k => !keys.Contains(k));
                if (unknown != null) Console.WriteLine("unknown command: " + unknown);
                else Hold(held, counted ? frames : 1);
                break;
        }
    }

    /// <summary>
    /// Splits on spaces outside double quotes and drops the quotes, so send Title SetText "Hello
    /// world" gives four words. Runs of spaces give no empty words, but "" gives one empty word
    /// because any is set.
    /// </summary>
    static string[] Words(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        // The appended space flushes the last word through the same branch as every other word.
        foreach (char c in line.Trim() + " ")
        {
            if (c == '"')
            {
                quoted = !quoted;
                any = true;
            }
            else if (c == ' ' && !quoted)
            {
                if (any || word.Length > 0) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else word.Append(c);
        }
        return words.ToArray();
    }

    static void Hold(string[] held, int frames)
    {
        // Clearing the keys before and after stepping keeps the keys of one command out of the
        // frames of the next.
        Input.held.Clear();
        Input.held.UnionWith(held);
        for (int i = 0; i < frames; i++) Engine.Step();
        Input.held.Clear();
    }

    // What a button or touch does: calls the method on the scripts of the active object so named.
    static void Send(string objectName, string methodName, string[] args)
    {
        GameObject go = Engine.Find(objectName);
        if (go == null)
        {
            Console.WriteLine("no active object named " + objectName);
            return;
        }
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            // Both public and non-public instance methods count. Only the first script, in
            // component order, that has a method of that name and the same number of parameters is
            // called. Each string is converted to its parameter's type, so "2.5" becomes the float
            // 2.5.
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length) continue;
            object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try
            {
                method.Invoke(script, values);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the called method is unwrapped and printed, so the
                // session keeps running.
                Engine.Print(e.InnerException);
            }
            return;
        }
        Console.WriteLine("no method " + methodName + " on " + objectName);
    }

    public static IEnumerable<T> All<T>()
    {
        foreach (GameObject go in Engine.objects.ToArray())
        {
            foreach (T c in go.GetComponents<T>()) yield return c;
        }
    }

    /// <summary>
    /// White gives an empty string whatever the alpha, so only tinted enemies, such as one set to
    /// its red hit colour, show a colour in the report.
    /// </summary>
    static string Tint(Color c) { return c.r == 1 && c.g == 1 && c.b == 1 ? "" : " color " + c; }

    /// <summary>
    /// Prints two decimals with the invariant culture, so 1.5f prints as "1.50".
    /// </summary>
    static string F(float value) { return value.ToString("0.00", CultureInfo.InvariantCulture); }

    /// <summary>
    /// A line about a single object appears only when that object exists. List lines such as
    /// "nearest enemies:" always print, with nothing after the colon when the list is empty.
    /// </summary>
    public static string Show()
    {
        var s = new StringBuilder();
        s.AppendLine("scene " + Engine.scene + " frame " + Engine.frame);
        GameController game = GameController.gameController;
        if (game) s.AppendLine("game: stage " + game.stage + " health " + game.health + " score " + F(game.score) + " exp " + F(game.exp) + " level " + game.currentLvl);
        GameObject ship = GameObject.FindGameObjectWithTag("Player");
        if (ship)
        {
            string[] facing = { "up", "left", "down", "right" };
            // A rotation that is a whole multiple of 90 is named: 0 is up, 90 is left, 180 is down
            // and 270 is right. Any other angle prints as a number, so 45 prints as "45.00".
            float z = ship.transform.eulerAngles.z;
            PlayerController player = ship.GetComponent<PlayerController>();
            s.AppendLine("ship: position " + (Vector2)ship.transform.position + " facing " + (z % 90 == 0 ? facing[(int)z / 90] : F(z)) + " evolution " + player.evolution + (player.shield.activeInHierarchy ? " shield shown" : ""));
        }
        GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        if (camera) s.AppendLine("camera: position " + (Vector2)camera.transform.position);
        foreach (BlackoutEnterScene fade in All<BlackoutEnterScene>()) s.AppendLine("fade " + fade.name + ": alpha " + F(fade.GetComponent<Image>().color.a));
        s.AppendLine("controls shown:" + string.Concat(Engine.objects.Where(o => o.activeInHierarchy && (o.GetComponent<Joystick>() != null || o.GetComponent<DPadController>() != null || o.GetComponent<FireButton>() != null)).Select(o => " " + o.name)));
        foreach (HeartsController hearts in All<HeartsController>()) s.AppendLine("hearts shown: " + hearts.hearts.Count(h => h && h.activeInHierarchy));
        GameObject expBar = GameObject.FindGameObjectWithTag("ExpBar");
        if (expBar) s.AppendLine("exp bar: " + F(expBar.GetComponent<Image>().fillAmount));
        GameObject blackout = GameObject.FindGameObjectWithTag("Blackout");
        if (blackout) s.AppendLine("blackout: " + F(blackout.GetComponent<Image>().color.a));
        foreach (PlayTrigger play in All<PlayTrigger>()) s.AppendLine("play blackout: " + F(play.blackout.color.a));
        foreach (CameraShake shake in All<CameraShake>()) s.AppendLine("camera shake: " + F(shake.shakeDuration));
        foreach (Text text in All<Text>())
        {
            if (text.enabled && text.gameObject.activeInHierarchy && text.text != "") s.AppendLine("text " + text.name + ": \"" + text.text + "\"");
        }
        foreach (Animator animator in All<Animator>())
        {
            s.AppendLine("animator " + animator.name + ":" + string.Concat(animator.flags.Select(f => " " + f.Key + "=" + f.Value)));
        }
        BGMSingleton music = BGMSingleton.bGMSingleton;
        if (music) s.AppendLine("music: track " + music.trackNumber + " playing " + music.bgm[music.trackNumber].isPlaying + " paused " + music.paused + " volumes " + string.Join(" ", music.bgm.Select(b => F(b.volume))));
        MainSFXControllerScript sound = MainSFXControllerScript.sFXSingleton;
        if (sound) s.AppendLine("sound volume: " + F(sound.audioClips[0].volume));
        if (sound) s.AppendLine("sounds playing:" + string.Concat(Enumerable.Range(0, sound.audioClips.Length).Where(i => sound.audioClips[i].isPlaying).Select(i => " " + i)));
        foreach (Slider slider in All<Slider>()) s.AppendLine("slider " + slider.name + ": " + F(slider.value));
        foreach (CheckLowestHighscoreForLeaderboard lowest in All<CheckLowestHighscoreForLeaderboard>()) s.AppendLine("lowest listed score: " + lowest.lowestHighscore);
        // Counts only active objects whose tag is not Untagged; the counts are sorted by tag name.
        var active = Engine.objects.Where(o => o.activeInHierarchy && o.tag != "Untagged");
        s.AppendLine("objects by tag:" + string.Concat(active.GroupBy(o => o.tag).OrderBy(g => g.Key).Select(g => " " + g.Key + " " + g.Count())));
        Vector3 from = ship ? ship.transform.position : Vector3.zero;
        // Lists the five objects tagged Enemy that are closest to the ship, or to the origin when
        // there is no ship. In the level these include the Shot and Whip projectiles.
        var enemies = active.Where(o => o.tag == "Enemy").OrderBy(o => (o.transform.position - from).magnitude).Take(5);
        s.AppendLine("nearest enemies:" + string.Concat(enemies.Select(e => " " + e.name + " " + (Vector2)e.transform.position + Tint(e.GetComponent<SpriteRenderer>().color))));
        s.AppendLine("heart packs:" + string.Concat(active.Where(o => o.tag == "HeartPack").Select(o => " " + (Vector2)o.transform.position)));
        // The helper bots and any object that revolves round a centre point, counted only while
        // active.
        var orbiting = All<MonoBehaviour>().Where(m => (m is PlayerHelperBot || m is RevolveAroundCenterPoint) && m.gameObject.activeInHierarchy);
        s.AppendLine("orbiting:" + string.Concat(orbiting.Select(m => " " + m.name + " " + (Vector2)m.transform.position)));
        foreach (LaserHelperBot shot in All<LaserHelperBot>()) s.AppendLine("bot shot: " + (Vector2)shot.transform.position + " facing " + F(shot.transform.eulerAngles.z) + " velocity " + shot.GetComponent<Rigidbody2D>().velocity);
        s.AppendLine("preferences:" + string.Concat(PlayerPrefs.All.OrderBy(p => p.Key).Select(p => " " + p.Key + "=" + p.Value)));
        return s.ToString();
    }
}
