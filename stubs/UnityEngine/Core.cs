// Stand-in for the Unity engine (UnityEngine): maths values, time, logging, PlayerPrefs, Resources,
// assets, audio and 2D physics contacts, with only the members the game calls. There is no sound
// device: an AudioSource records what plays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Unity's Vector3.Lerp clamps t to 0..1. This stub does not, so a t above 1 overshoots.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Carries only its euler angles: there is no rotation maths here.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        /// <summary>
        /// Unlike Unity's Color.Lerp, t is not clamped here.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogException(Exception exception)
        {
            Player.Errors.Add(exception);
            Console.WriteLine(exception);
        }
    }

    public static class Application
    {
        /// <summary>There is no browser: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    /// <summary>Integers kept in a plain text file ("key=value" lines) that the player loop names.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (Player.PrefsFile != null && File.Exists(Player.PrefsFile))
                    foreach (string line in File.ReadAllLines(Player.PrefsFile))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        /// <summary>
        /// Unity writes PlayerPrefs to disk on Save or at quit. This stub rewrites the whole file
        /// on every SetInt.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            if (Player.PrefsFile != null)
                File.WriteAllLines(Player.PrefsFile, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        internal string content;
        public override string ToString() { return content; }
    }

    /// <summary>Reads the Resources folder: .png is a Sprite, .txt a TextAsset, .wav an AudioClip.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            Func<GameObject> prefab;
            if (Player.prefabs.TryGetValue(path, out prefab))
                return new GameObject(Path.GetFileName(path)) { prefabBuilder = prefab }.Detached();
            return LoadFile(path, ".png") ?? LoadFile(path, ".txt") ?? LoadFile(path, ".wav");
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>The sprites of a folder (a sprite sheet's slices), ordered by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Player.ResourcesRoot, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => LoadFile(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), Path.GetExtension(f)) as T)
                .Where(o => o != null).ToArray();
        }

        static Object LoadFile(string path, string extension)
        {
            string file = Path.Combine(Player.ResourcesRoot, path + extension);
            if (!File.Exists(file)) return null;
            string name = Path.GetFileName(path);
            if (extension == ".txt") return new TextAsset { name = name, content = File.ReadAllText(file) };
            if (extension == ".wav") return new AudioClip { name = name };
            return new Sprite { name = name };
        }

        static GameObject Detached(this GameObject g)
        {
            Player.roots.Remove(g);
            return g;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>What this source has played, one-shots included, oldest first.</summary>
        public readonly List<string> Played = new List<string>();

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null) Played.Add(clip.name);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip one)
        {
            if (one != null) Played.Add(one.name);
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider { get; set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Collision
    {
        public Collider2D collider { get; set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}
