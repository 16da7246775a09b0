// Stand-in for the Unity engine (namespace UnityEngine). Unity is not here and is not rebuilt: this is a plain,
// small engine with only what the game's scripts call, plus what a host needs to build objects and run frames
// (Engine.RunFrame, Engine.Hold, Engine.MakePrefab, Engine.Reset). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent);
        }

        /// <summary>Takes effect at the end of the frame, or after t seconds of frame time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Unity's Destroy also takes a component and removes just that component; here
            // anything but a GameObject throws InvalidCastException.
            Engine.Destroy((GameObject)obj, t);
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool isPrefab;
        internal bool destroyed;

        public Transform transform { get; internal set; }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            // Unity adds every listed component type; this stub looks only for RectTransform and
            // ignores the rest.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
        }

        internal GameObject(string name, bool self)
        {
            this.name = name;
            this.self = self;
            Engine.all.Add(this);
        }

        public bool activeSelf => self;

        public bool activeInHierarchy =>
            !destroyed && self && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool before = activeInHierarchy;
            self = value;
            Engine.Activated(this, before);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            if (Engine.running && c is MonoBehaviour b && activeInHierarchy) Engine.Enable(b);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the named method, public or not, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // With no script holding the method this does nothing, while Unity's default
            // SendMessage logs an error.
            foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Fixes up a copy made by Instantiate; fields are already copied.</summary>
        internal virtual void Cloned()
        {
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>Runs to the first yield now, then one step a frame while the object is active.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine and logs an error on an inactive object; here nothing is
            // returned and the routine starts regardless.
            if (routine.MoveNext()) routines.Add(routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal override void Cloned()
        {
            awoken = started = false;
            routines = new List<IEnumerator>();
        }
    }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => p;
            set => SetParent(value);
        }

        public void SetParent(Transform parent)
        {
            // Unlike Unity's SetParent, which keeps the world position by default, this keeps
            // localPosition, so the world position moves with the new parent.
            p?.children.Remove(this);
            p = parent;
            p?.children.Add(this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            // Parents' rotation and scale are ignored here; Unity composes them into the world
            // position.
            get => p == null ? localPosition : p.position + localPosition;
            set => localPosition = p == null ? value : value - p.position;
        }

        internal override void Cloned()
        {
            children = new List<Transform>();
        }
    }

    public class RectTransform : Transform
    {
    }

    public class ScriptableObject : Object
    {
        /// <summary>Like a new asset: null strings and lists among its public fields start empty.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var o = new T();
            foreach (var f in typeof(T).GetFields())
            {
                if (f.GetValue(o) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(o, "");
                else if (f.FieldType.IsGenericType) f.SetValue(o, Activator.CreateInstance(f.FieldType));
            }
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        public override string ToString() => eulerAngles.ToString();
    }

    public enum KeyCode
    {
        Space = 32,
        A = 97,
        S = 115,
        LeftControl = 306
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.now.Contains(key) && !Engine.before.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 every frame, unlike Unity, which measures real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out; the bounds may come in either order.</summary>
        public static int Range(int min, int max)
        {
            return min == max ? min : Math.Min(min, max) + random.Next(Math.Abs(max - min));
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + e.StackTrace?.Split('\n')[0]);
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here; Unity warns when the controller has no such parameter.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public IReadOnlyDictionary<string, bool> parameters => bools;

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
        }
    }

    public static class Application
    {
        /// <summary>A setting here: the folder that holds the game's data files.</summary>
        public static string dataPath { get; set; } = ".";
        public static bool quitRequested { get; internal set; }
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// Only sets a flag, which ends the Host's loop; Unity closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;

        /// <summary>There is no browser here: the address is printed and kept.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
            openedURLs.Add(url);
        }
    }

    public static class JsonUtility
    {
        sealed class EmptyString : JsonConverter<string>
        {
            public override bool HandleNull => true;
            public override string Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => reader.GetString() ?? "";
            public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options) => writer.WriteStringValue(value ?? "");
        }

        // Public fields only, as Unity serializes them; null strings are written as "", text unescaped.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Converters = { new EmptyString() },
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        // Only fields are kept and IncludeFields covers public ones, so private
                        // [SerializeField] fields, which Unity serializes, are left out.
                        if (info.Kind != JsonTypeInfoKind.Object) return;
                        for (int i = info.Properties.Count - 1; i >= 0; i--)
                            if (!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt(i);
                    }
                }
            }
        };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        /// <summary>Each field the JSON holds replaces the object's field; the others stay.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            foreach (var property in doc.RootElement.EnumerateObject())
            {
                var field = objectToOverwrite.GetType().GetField(property.Name);
                if (field != null) field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, options));
            }
        }
    }

    /// <summary>
    /// The stand-in's player loop: sends the messages as Unity does and runs the frames. Objects built before the first
    /// frame get every Awake and OnEnable at its start, before any Start.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<(GameObject go, float at)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool running;
        internal static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static HashSet<KeyCode> next = new HashSet<KeyCode>();

        /// <summary>The scene's root objects, prefabs left out.</summary>
        public static IEnumerable<GameObject> Roots => all.Where(g => g.transform.parent == null && !g.isPrefab).ToArray();

        /// <summary>Starts a new scene: no objects, no time, no keys, nothing copied, spoken or opened.</summary>
        public static void Reset()
        {
            all.Clear();
            doomed.Clear();
            running = false;
            Time.time = 0;
            now.Clear();
            before.Clear();
            next.Clear();
            GUIUtility.systemCopyBuffer = "";
            Application.quitRequested = false;
            Application.openedURLs.Clear();
            SpeechLib.SpVoice.Spoken.Clear();
        }

        /// <summary>Keeps the object out of the scene, as a prefab asset to copy from.</summary>
        public static void MakePrefab(GameObject go) => go.isPrefab = true;

        /// <summary>Holds these keys for the next frame.</summary>
        public static void Hold(params KeyCode[] keys) => next.UnionWith(keys);

        public static void RunFrame()
        {
            before = now;
            now = next;
            next = new HashSet<KeyCode>();
            if (!running)
            {
                running = true;
                foreach (var b in Scripts()) Enable(b);
            }
            Start();
            // FixedUpdate runs exactly once per frame here; Unity's fixed timestep can run it zero
            // or several times in a frame.
            foreach (var b in Scripts().Where(b => b.started)) Call(b, "FixedUpdate");
            foreach (var b in Scripts().Where(b => b.started)) Call(b, "Update");
            foreach (var b in Scripts())
            {
                foreach (var routine in b.routines.ToArray())
                    if (b.gameObject.activeInHierarchy && b.routines.Contains(routine) && !Step(routine)) b.routines.Remove(routine);
            }
            // Scripts added during this frame start before it ends, as Unity's delayed start does.
            Start();
            Time.time += Time.deltaTime;
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray())
            {
                doomed.Remove(d);
                // No OnDisable or OnDestroy is sent, unlike Unity.
                Remove(d.go);
                d.go.transform.SetParent(null);
            }
        }

        static void Start()
        {
            foreach (var b in Scripts().Where(b => b.awoken && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static bool Step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return false; }
        }

        // Scripts of active objects in creation order, each checked again as it is reached.
        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (var go in all.ToArray())
                foreach (var b in go.GetComponents<MonoBehaviour>())
                    if (b.gameObject.activeInHierarchy) yield return b;
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            all.Remove(go);
            foreach (var child in go.transform.children) Remove(child.gameObject);
        }

        internal static void Destroy(GameObject go, float t)
        {
            doomed.Add((go, Time.time + t));
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activated(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active == wasActive) return;
            foreach (var b in Tree(go).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray())
            {
                if (!active) b.routines.Clear();
                else if (running && b.gameObject.activeInHierarchy) Enable(b);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>Calls a message as Unity does: public or not, and a fault is logged, not thrown.</summary>
        internal static void Call(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            try { method?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>
        /// Copies the whole hierarchy under the parent; references among the copied objects point at the copies, the
        /// others stay. Awake and OnEnable run now, Start before the copy's first Update.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(root, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            copy.name = root.name + "(Clone)";
            copy.transform.SetParent(parent);
            if (running)
            {
                foreach (var b in Tree(copy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray())
                    if (b.gameObject.activeInHierarchy) Enable(b);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.self);
            map[source] = go;
            foreach (var c in source.components)
            {
                var k = (Component)c.Copy();
                k.gameObject = go;
                k.Cloned();
                map[c] = k;
                go.components.Add(k);
                if (k is Transform t)
                {
                    go.transform = t;
                    t.p = null;
                }
            }
            foreach (var child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(go.transform);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Array array)
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copied.SetValue(m, i);
                        f.SetValue(c, copied);
                    }
                }
            }
        }
    }
}
