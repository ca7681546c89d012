// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs (a file in the data folder),
// Application, Screen, Debug, Resources (TextAssets from the game's Resources folder; any other
// asset a blank placeholder), the camera's ray and Physics.Raycast over the active box colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 30;
        public static float timeScale = 1;
        internal static double s_Time;
        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; private set; }
        static double s_Real;
        public static float realtimeSinceStartup { get { return (float)s_Real; } }
        public static int frameCount { get; private set; }

        /// <summary>Host-facing (not Unity's): the device sleeps for that long; the wall clock
        /// (realtimeSinceStartup) moves on, game time does not.</summary>
        public static void Sleep(float seconds) { s_Real += seconds; }

        internal static void Advance()
        {
            frameCount++;
            // deltaTime is always a fixed thirtieth of a second times timeScale, unlike Unity,
            // where it follows the measured length of each frame.
            deltaTime = FrameLength * timeScale;
            s_Time += deltaTime;
            s_Real += FrameLength;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static List<Touch> s_Touches = new List<Touch>();
        static bool s_Down, s_Held;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        /// <summary>
        /// Only button 0 ever reports a press in this stub; Unity also reports the right and middle
        /// buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButton(int button) { return button == 0 && (s_Down || s_Held); }

        /// <summary>Host-facing: a finger touches the screen at this point for the next frame;
        /// with hold it stays down until Release.</summary>
        public static void Press(Vector3 screenPoint, bool hold = false)
        {
            mousePosition = screenPoint;
            s_Touches.Clear();
            s_Touches.Add(new Touch { phase = TouchPhase.Began, position = screenPoint });
            s_Down = true;
            s_Held = hold;
        }

        /// <summary>Host-facing: lifts a held finger.</summary>
        public static void Release() { s_Held = false; s_Touches.Clear(); }

        internal static void EndFrame()
        {
            s_Down = false;
            s_Touches.Clear();
            if (s_Held) s_Touches.Add(new Touch { phase = TouchPhase.Stationary, position = mousePosition });
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(Path))
                        foreach (string line in File.ReadAllLines(Path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            Write();
        }

        static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(Path, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        static string Get(string key, char type)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Host-facing: forgets what was read, so a new start reads the file again.</summary>
        public static void Reload() { s_Values = null; }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Unknown }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>The data folder: the setting GAME_DATA_DIR, or "data" in the working folder.</summary>
        public static string persistentDataPath
        {
            get { return System.IO.Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data"); }
        }

        /// <summary>From the environment: GAME_LANGUAGE, else LANG (ja, zh_TW, zh ...).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string l = (Environment.GetEnvironmentVariable("GAME_LANGUAGE") ?? Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
                if (l.StartsWith("ja")) return SystemLanguage.Japanese;
                if (l.StartsWith("zh_tw") || l.StartsWith("zh-tw") || l.StartsWith("zh_hk")) return SystemLanguage.ChineseTraditional;
                if (l.StartsWith("zh")) return SystemLanguage.Chinese;
                return SystemLanguage.English;
            }
        }

        /// <summary>From the environment: GAME_PLATFORM ios is an iPhone, else Android.</summary>
        public static RuntimePlatform platform
        {
            get { return Environment.GetEnvironmentVariable("GAME_PLATFORM") == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android; }
        }

        /// <summary>
        /// Prints the address to the console instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int width = 720, height = 1280;
    }

    public static class Debug
    {
        public static bool Quiet = Environment.GetEnvironmentVariable("GAME_QUIET_LOG") == "1";
        public static void Log(object message) { if (!Quiet) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (!Quiet) Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Material : Object
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        public Vector2 mainTextureOffset { get; set; }
        public void SetFloat(string property, float value) { m_Floats[property] = value; }
        public float GetFloat(string property) { float v; m_Floats.TryGetValue(property, out v); return v; }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Reading material never makes a copy here, and sharedMaterials returns that same object,
        /// unlike Unity, where material gives the renderer its own instance.
        /// </summary>
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
        public Material[] sharedMaterials { get { return new[] { material }; } }
    }

    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }

    public class Animator : Behaviour
    {
        /// <summary>Triggers set, in order (an animation is not played).</summary>
        public List<string> Triggers = new List<string>();
        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public int AddKey(float time, float value)
        {
            if (m_Keys.Exists(k => k.time == time)) return -1;
            m_Keys.Add(new Keyframe(time, value));
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            return m_Keys.FindIndex(k => k.time == time);
        }

        public void RemoveKey(int index) { m_Keys.RemoveAt(index); }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0) return 0;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Count; i++)
                if (time <= m_Keys[i].time)
                {
                    Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                    // Keys are joined by straight lines, unlike Unity, which eases between them
                    // along each key's tangents.
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            return m_Keys[m_Keys.Count - 1].value;
        }
    }

    public static class Resources
    {
        /// <summary>The game's Resources folder, copied beside the program.</summary>
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                if (File.Exists(Path.Combine(Root, path + ext)))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(Path.Combine(Root, path + ext)) };
            // A path with no text file gives a blank Texture2D here, unlike Unity, which returns
            // null for a missing asset.
            return new Texture2D { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object
        {
            // Any GameObject path gives a new object named after the path's last part, even where
            // no prefab exists, unlike Unity, which returns null then.
            if (typeof(T) == typeof(GameObject)) return (T)(Object)new GameObject(Path.GetFileName(path), true);
            Object o = Load(path);
            if (o is T t) return t;
            if (typeof(T).IsAbstract) return null;
            T blank = (T)Activator.CreateInstance(typeof(T), true);
            blank.name = Path.GetFileName(path);
            return blank;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Camera : Behaviour
    {
        static Camera s_Main;
        /// <summary>
        /// Always gives a camera, unlike Unity's Camera.main, which is null when no enabled camera
        /// is tagged MainCamera.
        /// </summary>
        public static Camera main { get { return s_Main ?? (s_Main = new Camera()); } }

        /// <summary>The screen is the scene seen flat: a screen point is the same point of the scene.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10000), Vector3.forward); }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active box collider whose box holds the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject root in Engine.Roots)
                foreach (BoxCollider c in root.GetComponentsInChildren<BoxCollider>())
                {
                    if (!c.enabled) continue;
                    Vector3 s = Vector3.Scale(c.transform.lossyScale, c.size) / 2, p = c.transform.position + Vector3.Scale(c.transform.lossyScale, c.center);
                    // The ray's direction, maxDistance and layers play no part, and only box
                    // colliders are tested, unlike Unity's Physics.Raycast.
                    if (Math.Abs(ray.origin.x - p.x) > Math.Abs(s.x) || Math.Abs(ray.origin.y - p.y) > Math.Abs(s.y)) continue;
                    float z = p.z - Math.Abs(s.z);
                    if (z < best) { best = z; hitInfo = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, z) }; }
                }
            return hitInfo.collider != null;
        }
    }
}
