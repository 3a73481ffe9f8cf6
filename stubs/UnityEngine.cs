// Stand-in for the Unity engine (UnityEngine): a plain world of GameObjects and components that
// sends Unity's messages (Awake, Start, Update, SendMessage, Invoke, coroutines). Nothing is drawn
// and there is no physics: a host moves objects and sends the trigger messages itself, and drives
// the frames with Host.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return b is null ? !a : a is null ? !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// A null or destroyed original gives null here, where Unity throws; the copy keeps the
        /// original's name, where Unity adds (Clone); an original that is neither a GameObject nor
        /// a Component, such as a Texture, fails the cast, though Unity copies any asset.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!original)
            {
                return null;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only a field that holds an Object directly is pointed at the copy;
                        // Objects inside lists still point into the original, where Unity remaps
                        // them too.
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            Host.Wake(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            if (copy)
            {
                Transform t = (copy as GameObject ?? ((Component)(Object)copy).gameObject).transform;
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)g.MemberwiseClone();
            map[g] = copy;
            copy.components = new List<Component>();
            foreach (Component c in g.components)
            {
                // MemberwiseClone copies every field, unserialized ones too, and a list stays one
                // list shared by both; Unity copies only serialized fields and gives each copy its
                // own lists.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                k.awoken = k.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            copy.transform = (Transform)map[g.transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parentT = parent;
            if (parent != null)
            {
                parent.children.Add(copy.transform);
            }
            Host.objects.Add(copy);
            foreach (Transform child in g.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Destroys at once: the object leaves its parent and counts as null from here on. Outside
        // play mode the engine refuses it; DestroyImmediate works in both.
        public static void Destroy(Object o)
        {
            if (!Application.isPlaying)
            {
                Debug.Log("Destroy is refused outside play mode: " + o.name);
                return;
            }
            DestroyImmediate(o);
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent, unlike Unity.
        /// </summary>
        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.SetParent(null);
                g.Kill();
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only Awake comes, on first activation; Unity also sends OnEnable and OnDisable,
            // which never come here.
            active = value;
            Host.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        // Self first, then the children depth-first; inactive objects are left out, as in Unity.
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        // Calls the named method, private or public, with or without the value, on every component
        // that has it. Inactive objects get no messages. Missing receivers are not reported.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    Host.Call(c, methodName, value);
                }
            }
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                t.gameObject.SendMessage(methodName, value, options);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.Kill());
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Invoke runs on scaled time.
        public void Invoke(string methodName, float time)
        {
            Host.After(time, false, () => Host.Call(this, methodName, null), this);
        }

        public void StartCoroutine(string methodName)
        {
            // Unlike Unity, a coroutine runs its first step even on an inactive object; the next
            // Step then drops it.
            StartCoroutine((IEnumerator)Host.Find(this, methodName, null).Invoke(this, null), methodName);
        }

        public void StartCoroutine(IEnumerator routine) { StartCoroutine(routine, null); }

        // The coroutine runs up to its first yield at once, then one step a frame.
        void StartCoroutine(IEnumerator routine, string methodName)
        {
            var r = new Host.Routine { owner = this, routine = routine, name = methodName };
            // What a routine yields is never read, so any wait that Unity would honour lasts one
            // frame here.
            if (routine.MoveNext())
            {
                Host.routines.Add(r);
            }
        }

        public void StopCoroutine(string methodName) { Host.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
        public void StopCoroutine(IEnumerator routine) { Host.routines.RemoveAll(r => r.owner == this && r.routine == routine); }
    }

    /// <summary>
    /// Drives the stand-in: Step runs one frame, Reset empties the world.
    /// </summary>
    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public string name; }
        class Timer { public float due; public bool unscaled; public Action action; public Object owner; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static List<Timer> timers = new List<Timer>();

        // One frame: Start for behaviours that have not started, Update, the Invoke and delayed
        // calls that are due, then one step of each coroutine.
        public static void Step(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Time.time += Time.deltaTime;
            objects.RemoveAll(o => o.destroyed);
            // No FixedUpdate, LateUpdate or OnEnable is ever sent, unlike Unity.
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (MonoBehaviour b in live)
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update", null);
                }
            }
            foreach (Timer t in timers.Where(t => (t.unscaled ? Time.unscaledTime : Time.time) >= t.due).ToList())
            {
                timers.Remove(t);
                if (t.owner is null || t.owner)
                {
                    t.action();
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()))
                {
                    routines.Remove(r);
                }
            }
        }

        public static void Reset()
        {
            objects.ForEach(o => o.Kill());
            objects.Clear();
            routines.Clear();
            timers.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Application.isPlaying = true;
            DarkTonic.MasterAudio.MasterAudio.played.Clear();
            SDKManager.Instance().paid = false;
        }

        internal static void After(float delay, bool unscaled, Action action, Object owner)
        {
            timers.Add(new Timer { due = (unscaled ? Time.unscaledTime : Time.time) + delay, unscaled = unscaled, action = action, owner = owner });
        }

        // Awake for every component of an active object that has not woken yet.
        internal static void Wake(GameObject g)
        {
            if (g.activeInHierarchy)
            {
                foreach (Component c in g.components.Where(c => !c.awoken).ToList())
                {
                    c.awoken = true;
                    Call(c, "Awake", null);
                }
                g.transform.children.ToList().ForEach(c => Wake(c.gameObject));
            }
        }

        internal static MethodInfo Find(Component target, string methodName, object value)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == methodName && (p.Length == 0 || p.Length == 1 && (value == null || p[0].ParameterType.IsInstanceOfType(value))))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal static void Call(Component target, string methodName, object value)
        {
            MethodInfo m = Find(target, methodName, value);
            if (m != null)
            {
                // An exception from a message escapes to the caller and ends the Step; Unity logs
                // it and goes on with the other scripts.
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    // Translations compose through the parents; rotation and scale are kept as set.
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // A parent's rotation and scale never move the child: local (1, 0, 0) under a parent
            // at (0, 0, 10) turned 90 degrees gives (1, 0, 10), unlike Unity.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        /// <summary>
        /// Angles read back as set and stay local, so -90 stays -90, where Unity gives 270 as a
        /// world angle that includes the parents' turn.
        /// </summary>
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
        public Quaternion rotation { get { return new Quaternion(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// A root object always gives 0; Unity gives its place among the scene's roots.
        /// </summary>
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }

        // The world position stays.
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = world;
            Host.Wake(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    /// <summary>
    /// == compares exactly; Unity's Vector3 == also counts vectors about 1e-5 apart as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    // Only the angles are kept.
    public record struct Quaternion(Vector3 eulerAngles);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
    }

    public struct LayerMask
    {
        /// <summary>Unity's default layer names; a host may name more.</summary>
        public static string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        public int value;
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int GetMask(params string[] layerNames) { return layerNames.Select(n => Array.IndexOf(names, n)).Where(i => i >= 0).Sum(i => 1 << i); }
        public static string LayerToName(int layer) { return layer < names.Length ? names[layer] ?? "" : ""; }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        public void SetColor(string property, Color value) { properties[property] = value; }
        public Color GetColor(string property) { return properties.TryGetValue(property, out object v) ? (Color)v : default; }
        public void SetFloat(string property, float value) { properties[property] = value; }
        public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0; }
        public void SetTexture(string property, Texture value) { properties[property] = value; }
        public Texture GetTexture(string property) { return properties.TryGetValue(property, out object v) ? (Texture)v : null; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// An Instantiate copy shares this Material with its original, so a color set on one shows
        /// on both; Unity's material gives each renderer its own instance.
        /// </summary>
        public Material material = new Material();
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material();
        public static Color ambientSkyColor;
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class Collider : Component { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
    }

    public static class Resources
    {
        // A file under Resources/ beside the program: a .png loads as a Texture, a .prefab as an
        // empty GameObject that is not in the world until it is instantiated.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            // Only .png and .prefab files are found; any other asset, such as a text file, gives
            // null, where Unity would load it.
            if (File.Exists(file + ".png"))
            {
                return new Texture { name = name };
            }
            if (File.Exists(file + ".prefab"))
            {
                var prefab = new GameObject(name);
                Host.objects.Remove(prefab);
                return prefab;
            }
            return null;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime;
        public static float timeScale = 1;
    }

    public static class Application
    {
        /// <summary>A host may set it false to act as the editor.</summary>
        public static bool isPlaying = true;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
        public int order { get; set; }
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { public Color color = Color.white; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    // Scenes are not written: loading one records its name.
    public static class SceneManager
    {
        static Scene active;
        /// <summary>
        /// The name changes at once and every object stays; Unity loads the scene on the next frame
        /// and destroys the old scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) { active.name = sceneName; }
        public static Scene GetActiveScene() { return active; }
    }
}
