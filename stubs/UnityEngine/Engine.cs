// Stand-in for the Unity engine's player loop. The stand-in's own host-facing class (Unity has
// no such class): the host builds a scene between BeginScene and EndScene, then calls Frame to
// run one frame (Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> s_Roots = new List<GameObject>();
        internal static bool s_Loading;
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<Object> s_ToDestroy = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Host-facing: exceptions thrown by the game's scripts (Unity logs them and goes on).</summary>
        public static List<Exception> Errors = new List<Exception>();
        /// <summary>Host-facing: the objects of the scene, roots first.</summary>
        public static IEnumerable<GameObject> Roots { get { return s_Roots.ToArray(); } }

        /// <summary>Host-facing: objects created until EndScene get no messages (a scene being loaded).</summary>
        public static void BeginScene() { s_Loading = true; }

        /// <summary>Host-facing: Awake and OnEnable for the active objects of the loaded scene.</summary>
        public static void EndScene()
        {
            s_Loading = false;
            foreach (GameObject root in s_Roots.ToArray())
                if (root.activeInHierarchy) ActiveChanged(root, true);
        }

        /// <summary>Host-facing: runs one frame at 30 frames a second of game time.</summary>
        public static void Frame()
        {
            Time.Advance();
            var all = Behaviours();
            foreach (var b in all) if (b.m_OnEnabled && !b.m_Started && b.gameObject.activeInHierarchy) { b.m_Started = true; Call(b, "Start", null); }
            // FixedUpdate runs exactly once per frame in this stub. Unity runs it zero or more
            // times per frame, as many times as whole fixed timesteps fit into the elapsed time.
            foreach (var b in all) if (Live(b)) Call(b, "FixedUpdate", null);
            Resume(c => c.m_Wait is WaitForFixedUpdate && c.m_Frame < Time.frameCount);
            foreach (var b in all) if (Live(b)) Call(b, "Update", null);
            Resume(c => c.Ready());
            foreach (var b in all) if (Live(b)) Call(b, "LateUpdate", null);
            Resume(c => c.m_Wait is WaitForEndOfFrame);
            Input.EndFrame();
            FlushDestroy();
            SceneManagement.SceneManager.LoadPending();
        }

        static bool Live(Behaviour b) { return b.m_Started && b.m_OnEnabled && b.gameObject.activeInHierarchy; }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject root in s_Roots.ToArray())
                Walk(root, g => { if (!g.activeInHierarchy) return false; list.AddRange(g.m_Components.OfType<MonoBehaviour>()); return true; });
            return list;
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && ready(c)) c.Step();
        }

        internal static void Walk(GameObject go, Func<GameObject, bool> visit)
        {
            if (!visit(go)) return;
            foreach (Transform t in go.transform.m_Children.ToArray()) Walk(t.gameObject, visit);
        }

        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        // ---- messages ----
        internal static object Call(object target, string method, object[] args)
        {
            Type type = target.GetType();
            MethodInfo m;
            if (!s_Methods.TryGetValue((type, method), out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == method && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                s_Methods[(type, method)] = m;
            }
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] a = ps.Length == 0 ? null : new[] { args != null ? args[0] : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try
            {
                object r = m.Invoke(target, a);
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // including Update and LateUpdate. Unity does this only for Start and certain
                // event messages, and reports an error for an Update coroutine.
                if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Errors.Add(ex.InnerException);
                Console.Error.WriteLine(ex.InnerException);
                return null;
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.m_Awoken) { b.m_Awoken = true; if (b is MonoBehaviour) Call(b, "Awake", null); }
            if (b.enabled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.m_OnEnabled) return;
            b.m_OnEnabled = true;
            if (b is MonoBehaviour) Call(b, "OnEnable", null);
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.m_OnEnabled) return;
            b.m_OnEnabled = false;
            if (b is MonoBehaviour) Call(b, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (s_Loading) return;
            Walk(go, g =>
            {
                if (g != go && !g.m_ActiveSelf) return false;
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (active) Activate(c);
                    else if (c is Behaviour b)
                    {
                        Disable(b);
                        if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
                return true;
            });
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            bool loading = s_Loading;
            s_Loading = true;
            GameObject copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            s_Loading = loading;
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, including private and non-serialized ones,
                // so the copy starts with the original's runtime values. Unity's Instantiate
                // copies only serialized fields and leaves the rest at their initializer values.
                Component copy = (Component)c.ShallowCopy();
                copy.m_GameObject = go;
                if (copy is Behaviour b) { b.m_Awoken = b.m_Started = b.m_OnEnabled = false; }
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform t in src.transform.m_Children)
                CopyTree(t.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType.Namespace == "UnityEngine" && f.Name.StartsWith("m_")) continue;
                    // References to plain class instances stay shared between the original and the
                    // copy, except list elements that Rebind copies. Unity gives each copy its own
                    // instance of a serializable class.
                    object v = f.GetValue(c);
                    if (v is Delegate) f.SetValue(c, null);
                    else if (v is Object o) { Object m; if (map.TryGetValue(o, out m)) f.SetValue(c, m); }
                    else if (v is Array a && !(v is string))
                    {
                        Array n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++)
                            if (n.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) n.SetValue(m, i);
                        f.SetValue(c, n);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var n = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) n.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : Rebind(e, map));
                        f.SetValue(c, n);
                    }
                }
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>A serialized handler (such as NGUI's EventDelegate) whose target is inside the
        /// copy is copied to call the copy's target, as Unity remaps it.</summary>
        static object Rebind(object e, Dictionary<Object, Object> map)
        {
            if (e == null || e is string || e.GetType().IsValueType) return e;
            object copy = null;
            foreach (FieldInfo f in e.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(e) is Delegate d && d.Target is Object t && map.TryGetValue(t, out Object m))
                {
                    if (copy == null) copy = s_MemberwiseClone.Invoke(e, null);
                    f.SetValue(copy, Delegate.CreateDelegate(d.GetType(), m, d.Method));
                }
            return copy ?? e;
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj)
        {
            if (obj != null && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        static void FlushDestroy()
        {
            var list = s_ToDestroy.ToArray();
            s_ToDestroy.Clear();
            foreach (Object o in list) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                Walk(go, g =>
                {
                    foreach (Component c in g.m_Components) { if (c is MonoBehaviour) Call(c, "OnDestroy", null); c.m_Destroyed = true; }
                    g.m_Destroyed = true;
                    return true;
                });
                go.transform.SetParent(null, false);
                s_Roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b) { Disable(b); if (b is MonoBehaviour mb) { mb.StopAllCoroutines(); Call(mb, "OnDestroy", null); } }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        /// <summary>Host-facing: destroys every object of the scene but those kept with DontDestroyOnLoad.</summary>
        public static void ClearScene()
        {
            foreach (GameObject root in s_Roots.ToArray()) if (!root.m_Keep) DestroyNow(root);
        }
    }
}
