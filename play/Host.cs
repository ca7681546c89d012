// The host's part of the Unity player: loads the game scene, runs frames at 30 a second of game
// time and takes the typed commands. The console program and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    public static class Host
    {
        static Dictionary<FieldInfo, object> s_Statics;
        // Objects that readonly statics hold (SettingData.instance), with a copy of their first state.
        static List<KeyValuePair<object, object>> s_Held = new List<KeyValuePair<object, object>>();

        /// <summary>Starts the game as a new run of the program would: the scripts' static state
        /// and PlayerPrefs read afresh, the game scene loaded, its first frame run.</summary>
        public static void Start(int? seed = null)
        {
            Engine.ClearScene();
            if (s_Statics == null) s_Statics = Statics();
            else foreach (var s in s_Statics) s.Key.SetValue(null, Copy(s.Value));
            foreach (var h in s_Held)
                foreach (FieldInfo f in h.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(h.Key, Copy(f.GetValue(h.Value)));
            PlayerPrefs.Reload();
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            Engine.Errors.Clear();
            SceneManager.Builder = Scene.Build;
            Engine.BeginScene();
            Scene.Build(1);
            Engine.EndScene();
            Frames(1);
        }

        /// <summary>Runs one typed command and returns what it prints.</summary>
        public static string Run(string command)
        {
            var w = new StringWriter();
            string[] a = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = a.Length > 1 ? a[1].Trim() : null;
            switch (a.Length == 0 ? "" : a[0])
            {
                case "":
                case "quit":
                    break;
                case "wait":
                    Frames((int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Time.FrameLength));
                    break;
                case "click":
                    GameObject go = One(arg, w);
                    if (go != null) Click(go);
                    break;
                case "tap":
                    for (int i = arg == null ? 1 : int.Parse(arg); i > 0; i--) Tap();
                    break;
                case "focus":
                    // The app goes to the background (off) or comes back (on), as the player tells the scripts.
                    foreach (GameObject g in Scene.All().Where(g => g.activeInHierarchy).ToArray())
                        g.SendMessage("OnApplicationFocus", arg == "on", SendMessageOptions.DontRequireReceiver);
                    Frames(1);
                    break;
                case "show":
                    GameObject under = arg == null ? null : One(arg, w);
                    if (arg == null || under != null)
                        foreach (GameObject root in arg == null ? Engine.Roots.ToArray() : new[] { under })
                            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
                                if (label.enabled && label.text.Length > 0)
                                    w.WriteLine(PathOf(label.gameObject) + ": " + label.text.Replace("\n", "\\n"));
                    break;
                default:
                    w.WriteLine("unknown command: " + a[0] + " (wait S, click NAME [N], tap [N], show [NAME [N]], focus off|on, quit)");
                    break;
            }
            return w.ToString();
        }

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n)
        {
            Scene.Complete();
            for (int i = 0; i < n; i++)
            {
                Engine.Frame();
                Scene.Complete();
            }
        }

        /// <summary>A click on the object as NGUI delivers it, then one frame.</summary>
        public static void Click(GameObject go)
        {
            UICamera.Click(go);
            Frames(1);
        }

        /// <summary>A finger touches the play area (the middle of Touch_Panel), then a fifth of a
        /// second passes: a player's pace, which the effects pools are sized for.</summary>
        public static void Tap()
        {
            GameObject panel = Scene.All().FirstOrDefault(g => g.name == "Touch_Panel");
            Input.Press(panel != null ? panel.transform.position : Vector3.zero);
            Frames(6);
        }

        /// <summary>The one object of that name ("Parent/Name" where names repeat), or null.</summary>
        public static GameObject Find(string name, bool includeInactive = false)
        {
            List<GameObject> found = FindAll(name, includeInactive);
            return found.Count == 1 ? found[0] : null;
        }

        /// <summary>Every object of that name or path end.</summary>
        public static List<GameObject> FindAll(string name, bool includeInactive = false)
        {
            string[] names = name.Split('/');
            return Scene.All().Where(g => (includeInactive || g.activeInHierarchy) && Matches(g.transform, names)).ToList();
        }

        static bool Matches(Transform t, string[] names)
        {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        /// <summary>The one active object of that name, or with "NAME N" the N-th of several as listed.</summary>
        static GameObject One(string name, TextWriter w)
        {
            List<GameObject> found = name == null ? new List<GameObject>() : FindAll(name);
            int n = 0, space = name == null ? -1 : name.LastIndexOf(' ');
            if (found.Count == 0 && space > 0 && int.TryParse(name.Substring(space + 1), out n))
                found = FindAll(name = name.Substring(0, space));
            if (n > 0 && n <= found.Count) return found[n - 1];
            if (found.Count == 1 && n == 0) return found[0];
            if (found.Count == 0) w.WriteLine("no active object named " + name);
            else w.WriteLine(found.Count + " active objects named " + name + " (NAME N picks one): " + string.Join(", ", found.Select((g, i) => (i + 1) + " " + PathOf(g))));
            return null;
        }

        // ---- a new start in the same process ----
        static Dictionary<FieldInfo, object> Statics()
        {
            var values = new Dictionary<FieldInfo, object>();
            foreach (Type t in new[] { typeof(GameObject).Assembly, Assembly.Load("Src") }.SelectMany(a => a.GetTypes()))
            {
                if (t.IsGenericTypeDefinition || (t.Namespace ?? "").StartsWith("UnityEngine")) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) values[f] = Copy(f.GetValue(null));
                    else if (f.IsInitOnly && f.GetValue(null) is object v && v.GetType().Assembly == t.Assembly && v.GetType().IsClass)
                        s_Held.Add(new KeyValuePair<object, object>(v, typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null)));
            }
            return values;
        }

        static object Copy(object v)
        {
            if (v is Array a) return a.Clone();
            if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
            return v;
        }
    }
}
