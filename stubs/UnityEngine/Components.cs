// Stand-in for the Unity engine's built-in components and services that the game's scripts call:
// rendering, physics 2D, audio, animator flags, UI, input, time, preferences, logging, scenes and
// WWW. Unity is not rebuilt: sprites, textures and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 here, unlike Unity, where deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();

        public static bool GetKey(string name) { return held.Contains(name); }

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
    }

    // Preferences are kept in a file, one "key<TAB>value" line each, so the next run reads them.
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, string> values;

        public static Dictionary<string, string> All
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 2) values[parts[0]] = parts[1];
                        }
                    }
                }
                return values;
            }
        }

        // Forgets what was read, so the file is read again (a new run).
        public static void Reload() { values = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return All.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return All.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            All.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            All[key] = value;
            // Every set writes the whole file at once, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            Save();
        }

        static void Save() { File.WriteAllLines(path, All.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    // Fetches its URL when constructed, through the proxy that http_proxy names.
    public class WWW
    {
        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
            using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
            {
                try
                {
                    // The request runs to completion inside the constructor, unlike Unity's WWW,
                    // which downloads in the background and is polled through isDone.
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = (e.InnerException ?? e).Message;
                }
            }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class Texture
    {
    }

    public class Texture2D : Texture
    {
        public readonly int width;
        public readonly int height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public void Apply() { }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override void ResetState()
        {
            base.ResetState();
            material = new Material();
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// Mass is ignored here, unlike Unity, which divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Time.deltaTime; }
    }

    // A circle of radius, or a box of size when size is set, centred on the object's position.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public Vector2 size;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            bool boxA = size.x > 0, boxB = other.size.x > 0;
            if (!boxA && !boxB) return (a - b).magnitude < radius + other.radius;
            if (boxA && boxB) return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
            Collider2D box = boxA ? this : other, circle = boxA ? other : this;
            Vector2 c = circle.transform.position, p = box.transform.position;
            float nx = Math.Max(p.x - box.size.x / 2, Math.Min(c.x, p.x + box.size.x / 2));
            float ny = Math.Max(p.y - box.size.y / 2, Math.Min(c.y, p.y + box.size.y / 2));
            return (new Vector2(nx, ny) - c).magnitude < circle.radius;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float volumeValue = 1;
        bool playing;
        float startTime;

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public bool isPlaying { get { return playing && clip != null && Engine.time - startTime < clip.length; } }

        public void Play()
        {
            playing = true;
            startTime = Engine.time;
        }

        public void Pause() { playing = false; }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public bool GetBool(string name) { return flags.TryGetValue(name, out bool value) && value; }

        public void SetBool(string name, bool value) { flags[name] = value; }

        internal override void ResetState()
        {
            base.ResetState();
            flags = new Dictionary<string, bool>(flags);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}
