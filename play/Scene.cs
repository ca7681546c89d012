// The game scene as Unity would load it from the scene file: each component on its own
// GameObject, every serialized field filled from its declared type. A field whose type is a scene
// singleton (a component with a static field of its own type, such as PXHUD) gets that object;
// any other component or GameObject field gets a new child named after the field, filled the
// same way. SceneTable gives only what types cannot tell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
    public static partial class Scene
    {
        const int MaxDepth = 12;

        class Spec
        {
            public int Size = -1;
            public string Name, Under, Add, Set, Link;
            public bool Off, None, Prefab;
        }

        class Place
        {
            public string Type, At, Under, Name, Add, Set;
            public bool Off;
        }

        static readonly Dictionary<string, Spec> s_Fields = new Dictionary<string, Spec>();
        static readonly List<Place> s_Places = new List<Place>();
        static readonly List<KeyValuePair<string, string>> s_Buttons = new List<KeyValuePair<string, string>>();
        static readonly Dictionary<string, Vector3> s_Colliders = new Dictionary<string, Vector3>();
        static readonly Dictionary<string, string> s_Parts = new Dictionary<string, string>();
        static bool s_Built;
        static readonly Assembly s_Stubs = typeof(GameObject).Assembly;

        static Dictionary<string, Type> s_Types;
        static Dictionary<Type, Component> s_Single = new Dictionary<Type, Component>();
        static List<Action> s_Links = new List<Action>();
        static GameObject s_Prefabs;

        static void Field(string key, int size = -1, string name = null, string under = null, bool off = false,
            string add = null, string set = null, string link = null, bool none = false, bool prefab = false)
        {
            s_Fields[key] = new Spec { Size = size, Name = name, Under = under, Off = off, Add = add, Set = set, Link = link, None = none, Prefab = prefab };
        }

        static void Put(string type, string at = null, string under = null, string name = null, bool off = false, string add = null, string set = null)
        {
            s_Places.Add(new Place { Type = type, At = at, Under = under, Name = name, Off = off, Add = add, Set = set });
        }

        static void Button(string path, string handler)
        {
            s_Buttons.Add(new KeyValuePair<string, string>(path, handler));
        }

        /// <summary>A box collider for objects of that name; a box of depth above 1 sits in front.</summary>
        static void Collider(string name, Vector3 size)
        {
            s_Colliders[name] = size;
        }

        /// <summary>A child that objects of that name (effects copied from Resources) carry.</summary>
        static void Part(string name, string child)
        {
            s_Parts[name] = child;
        }

        /// <summary>The game's and the stand-ins' types by name.</summary>
        public static Type T(string name)
        {
            Type r;
            return Types.TryGetValue(name, out r) ? r : null;
        }

        static Dictionary<string, Type> Types
        {
            get
            {
                return s_Types ?? (s_Types = new[] { s_Stubs, Assembly.Load("Src") }.SelectMany(a => a.GetTypes())
                    .Where(t => !t.IsNested && !t.IsGenericTypeDefinition).ToDictionary(t => t.Name));
            }
        }

        static bool IsSingleton(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType
                && t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(f => f.FieldType == t);
        }

        /// <summary>Builds the game scene (build index 1); the loader scene "loading" goes on to it.</summary>
        public static void Build(object scene)
        {
            if (!(scene is int i && i == 1) && !"loading".Equals(scene)) return;
            if (s_Places.Count == 0) SceneTable();
            s_Single.Clear();
            s_Links.Clear();
            s_Prefabs = new GameObject("(prefabs)");
            s_Prefabs.SetActive(false);

            List<Type> singles = Types.Values.Where(IsSingleton).OrderBy(t => Array.IndexOf(Late, t.Name)).ThenBy(t => t.Name).ToList();
            var placed = new HashSet<string>(s_Places.Where(p => p.At != null || p.Under != null).Select(p => p.Type));
            foreach (Type t in singles)
                if (!placed.Contains(t.Name)) s_Single[t] = new GameObject(t.Name).AddComponent(t);
            foreach (Component c in s_Single.Values.ToArray()) Fill(c, new List<Type>());

            foreach (Place p in s_Places)
            {
                Type t = T(p.Type);
                if (t == null) continue;
                GameObject go = p.At != null ? Path(p.At) : p.Under != null ? Child(Path(p.Under), p.Name ?? p.Type) : s_Single[t].gameObject;
                Component c = go.GetComponent(t) ?? go.AddComponent(t);
                if (singles.Contains(t)) s_Single[t] = c;
                Dress(go, c, p.Add, p.Set, p.Off, 0);
                if (p.At != null || p.Under != null) Fill(c, new List<Type>());
            }
            foreach (Action link in s_Links) link();
            foreach (var b in s_Buttons) Wire(b.Key, b.Value);
            s_Built = true;
        }

        // ---- filling ----
        static void Fill(Component c, List<Type> path)
        {
            if (path.Count > MaxDepth) return;
            path.Add(c.GetType());
            // The game's scripts, and the stand-ins' scene singletons; not the engine's own parts.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                if (t.Assembly != s_Stubs || t == c.GetType() && IsSingleton(t))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) FillField(c, f, path);
            path.RemoveAt(path.Count - 1);
        }

        static bool IsSceneRef(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        static void FillField(Component c, FieldInfo f, List<Type> path)
        {
            Spec spec;
            if (!s_Fields.TryGetValue(f.DeclaringType.Name + "." + f.Name, out spec)) spec = new Spec();
            Type type = f.FieldType;
            object value = f.GetValue(c);
            if (spec.None) return;
            if (spec.Link != null) Link(c, f, spec.Link);
            else if (type.IsArray && type.GetArrayRank() == 1)
            {
                Type e = type.GetElementType();
                Array a = value as Array;
                if (a == null || a.Length == 0 && spec.Size > 0) f.SetValue(c, a = Array.CreateInstance(e, Math.Max(spec.Size, 0)));
                string[] names = spec.Name == null ? null : spec.Name.Split(',');
                for (int i = 0; i < a.Length; i++)
                {
                    if (a.GetValue(i) != null) continue;
                    string name = names != null ? names[i] : f.Name + "[" + i + "]";
                    if (IsSceneRef(e)) a.SetValue(Make(e, c.gameObject, name, spec, i, path), i);
                    else if (typeof(UnityEngine.Object).IsAssignableFrom(e)) a.SetValue(Asset(e, name), i);
                }
            }
            else if (value != null) return;
            else if (type == typeof(string)) f.SetValue(c, "");
            else if (IsSceneRef(type))
            {
                if (IsSingleton(type)) Link(c, f, null);
                else if (!path.Contains(type)) f.SetValue(c, Make(type, c.gameObject, spec.Name ?? f.Name, spec, -1, path));
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type)) f.SetValue(c, Asset(type, f.Name));
            else if (type.IsClass && type.GetConstructor(Type.EmptyTypes) != null
                && (type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace == "UnityEngine" || typeof(IList).IsAssignableFrom(type)))
                f.SetValue(c, Activator.CreateInstance(type));
        }

        static object Asset(Type t, string name)
        {
            if (t.IsAbstract) return null;
            var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }

        /// <summary>A new child object for a field: the component the field asks for, filled in turn.</summary>
        static object Make(Type type, GameObject owner, string name, Spec spec, int index, List<Type> path)
        {
            if (type.IsAbstract) return null;
            string under = spec.Under == null ? null : spec.Under.Replace("#", index.ToString());   // # is the array index
            GameObject parent = spec.Prefab ? s_Prefabs : under != null ? (owner.transform.Find(under) ?? Child(owner, under).transform).gameObject : owner;
            Transform made = parent.transform.Find(name);
            GameObject go = made != null ? made.gameObject : Child(parent, name);
            Component c = type == typeof(GameObject) ? null : type == typeof(Transform) ? go.transform : go.AddComponent(type);
            c = Dress(go, c, spec.Add, spec.Set, spec.Off, index);
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Fill(mb, path);
            return type == typeof(GameObject) ? (object)go : c;
        }

        /// <summary>Adds the companions, sets the inspector values (# is the array index) and the active state.</summary>
        static Component Dress(GameObject go, Component c, string add, string set, bool off, int index)
        {
            if (add != null)
                foreach (string n in add.Split(' '))
                {
                    Component a = go.GetComponent(T(n)) ?? go.AddComponent(T(n));
                    if (c == null) c = a;
                }
            if (set != null)
                foreach (string pair in set.Split(' '))
                {
                    string[] kv = pair.Split('=');
                    Component holder = go.GetComponents<Component>().Prepend(c).First(x => x != null && x.GetType().GetMember(kv[0]).Length > 0);
                    FieldInfo f = holder.GetType().GetField(kv[0]);
                    PropertyInfo p = holder.GetType().GetProperty(kv[0]);   // e.g. a widget's enabled
                    if (f != null) f.SetValue(holder, Parse(f.FieldType, kv[1].Replace("#", index.ToString())));
                    else p.SetValue(holder, Parse(p.PropertyType, kv[1]));
                }
            if (off) go.SetActive(false);
            return c;
        }

        static object Parse(Type t, string s)
        {
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t != typeof(Vector3) && t != typeof(Vector2)) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return t == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector2(v[0], v[1]);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>Joined once the whole scene is built: a path, or the singleton of the field's type.</summary>
        static void Link(Component c, FieldInfo f, string path)
        {
            s_Links.Add(() =>
            {
                Component single;
                if (path == null) { if (s_Single.TryGetValue(f.FieldType, out single)) f.SetValue(c, single); return; }
                GameObject go = Path(path);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)go : go.GetComponent(f.FieldType));
            });
        }

        /// <summary>The object at a path of names from a root, active or not.</summary>
        public static GameObject Path(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = Engine.Roots.FirstOrDefault(r => r.name == parts[0]);
            if (root == null || parts.Length == 1) return root;
            Transform t = root.transform.Find(parts[1]);
            return t == null ? null : t.gameObject;
        }

        // ---- buttons the Inspector joins to handlers ----
        static void Wire(string path, string handler)
        {
            string[] parts = handler.Split('.', '(', ')');
            MethodInfo m = T(parts[0]) == null ? null : T(parts[0]).GetMethod(parts[1]);
            if (handler != "close" && m == null) return;
            if (!path.Contains('/'))
            {
                // An EventDelegate list of a singleton, e.g. "AdsController.onVideoFinished".
                string[] tf = path.Split('.');
                Component single;
                if (T(tf[0]) != null && s_Single.TryGetValue(T(tf[0]), out single))
                    ((List<EventDelegate>)single.GetType().GetField(tf[1]).GetValue(single)).Add(Handler(null, m, parts));
                return;
            }
            int slash = path.LastIndexOf('/');
            GameObject go = Path(path) ?? Child(Path(path.Substring(0, slash)), path.Substring(slash + 1));
            if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
            UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
            button.onClick.Add(Handler(go, m, parts));
        }

        /// <summary>"close" hides the button's parent; "Type.Method" calls it on the nearest
        /// holder of that type from the button up, else on the scene's one; "Type.Method(path)"
        /// calls a static method with the object at that path.</summary>
        static EventDelegate Handler(GameObject button, MethodInfo m, string[] parts)
        {
            if (m == null) return new EventDelegate(() => button.transform.parent.gameObject.SetActive(false));
            if (m.IsStatic) return new EventDelegate(() => Invoke(m, null, parts.Length > 2 ? new object[] { Path(parts[2]) } : null));
            // On the nearest holder of that type from the button up, else on the scene's one; a
            // copy of the button calls its own copy's holder (Instantiate remaps the target).
            Component target = null;
            for (Transform p = (button ?? s_Prefabs).transform; p != null && target == null; p = p.parent)
                target = p.GetComponent(m.DeclaringType);
            target = target ?? All().Select(g => g.GetComponent(m.DeclaringType)).FirstOrDefault(x => x != null);
            return new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), target, m));
        }

        static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
        }

        /// <summary>Every object of the scene, active or not, parents first.</summary>
        public static IEnumerable<GameObject> All()
        {
            var stack = new Stack<Transform>(Engine.Roots.Reverse().Select(r => r.transform));
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
            }
        }

        /// <summary>Once the scene built last is awake (its scripts have filled the effects pool
        /// from Resources): the box colliders the touch ray must hit and the parts of effects, by name.</summary>
        public static void Complete()
        {
            if (!s_Built) return;
            s_Built = false;
            foreach (GameObject go in All().ToArray())
            {
                Vector3 size;
                string part;
                if (s_Colliders.TryGetValue(go.name, out size))
                {
                    BoxCollider box = go.AddComponent<BoxCollider>();
                    box.size = size;
                    box.center = new Vector3(0, 0, size.z > 1 ? -1 : 0);
                }
                if (s_Parts.TryGetValue(go.name, out part)) Child(go, part);
            }
        }
    }
}
