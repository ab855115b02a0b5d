// Stand-in for the Unity engine: only the members the game scripts call, plus the host's part
// (EngineHost: run a frame, click a control, print the visible tree, which stands in for the renderer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A component goes with its object.
        bool Destroyed => destroyed || (this is Component c && c.gameObject.destroyed);

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Takes effect at once and detaches the object from its parent; Unity destroys at the end
        /// of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; return; }
            GameObject go = (GameObject)o;
            go.transform.parent = null;
            foreach (GameObject g in go.Tree()) g.destroyed = true;
        }

        /// <summary>Copies the tree with new components; their public fields are copied, and references into the tree point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Copy((original as GameObject) ?? (original as Component).gameObject, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c)
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            object v = f.GetValue(c);
                            f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object copy) ? copy : v);
                        }
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name; Unity's Instantiate names it with a "(Clone)"
            // suffix.
            GameObject go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            go.transform.parent = parent;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (GameObject child in source.transform.children.Select(t => t.gameObject).ToList())
                Copy(child, go.transform, map);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;
        public Transform transform { get; }

        /// <summary>
        /// Without a name the object is called "GameObject"; Unity's parameterless constructor
        /// names it "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
            all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;

        public Transform parent
        {
            get => mParent;
            // Leaves localPosition unchanged; Unity's parent setter keeps the world position and
            // changes localPosition to match.
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Serves the placeholder prefabs and atlases of stubs/Prefabs.cs; they are assets, not in the scene.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object o))
            {
                loaded[path] = o = Prefabs.Build(path);
                if (o is GameObject go) foreach (GameObject g in go.Tree()) g.asset = true;
            }
            return o as T;
        }
    }

    /// <summary>The host's part, not Unity API: frames, clicks and the visible tree.</summary>
    public static class EngineHost
    {
        static IEnumerable<GameObject> Scene() => GameObject.all.Where(g => g && !g.asset).ToList();

        /// <summary>Destroys every object of the scene, as loading a new scene does.</summary>
        public static void Clear()
        {
            foreach (GameObject go in Scene()) go.destroyed = true;
        }

        /// <summary>Calls Update on the enabled behaviours of active objects.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // Only Update is called; Unity would also call Awake, OnEnable and Start on
            // behaviours, which never happens here.
            foreach (GameObject go in Scene())
                foreach (Behaviour b in go.GetComponents<Behaviour>())
                    if (go.activeInHierarchy && b.enabled)
                        b.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
        }

        /// <summary>Clicks the first active control of that name; false when there is none.</summary>
        public static bool Click(string name)
        {
            GameObject go = Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<UIEventListener>() != null);
            if (!go) return false;
            go.GetComponent<UIEventListener>().onClick?.Invoke(go);
            return true;
        }

        /// <summary>The active objects of the scene, indented, with label texts and sprite names and sizes.</summary>
        public static string Print()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Scene().Where(g => g.transform.parent == null)) Print(root, 0, sb);
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf) return;
            sb.Append(' ', depth * 2).Append(go.name);
            if (!go.transform.localPosition.Equals(default(Vector3))) sb.Append(" at ").Append(go.transform.localPosition);
            if (go.GetComponent<UILabel>() is UILabel l) sb.Append(" \"").Append(l.text).Append('"');
            if (go.GetComponent<UISprite>() is UISprite s) sb.Append(" [" + s.spriteName + (s.width > 0 ? $" {s.width}x{s.height}" : "") + "]");
            sb.AppendLine();
            foreach (Transform child in go.transform.children) Print(child.gameObject, depth + 1, sb);
        }
    }
}
