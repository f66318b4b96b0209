// Stand-in for the Unity engine's core (UnityEngine): objects, components, behaviours and the
// player loop. Not Unity: only what the game's scripts call, plus Engine, the stand-in-only calls
// with which the example drives frames, input and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone == bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => this == other as Object;

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((Time.time + t, obj));

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be copied here: passing a component makes the transform lookup
            // throw, whereas Unity clones the component's whole object.
            Transform t = (original as GameObject).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Clone(original as GameObject, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            // Switching an object off calls no OnDisable here, unlike Unity.
            if (value)
            {
                foreach (Component c in components.ToArray())
                {
                    Engine.Enable(c);
                }
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            c.OnAttach();
            Engine.Enable(c);
        }

        /// <summary>Calls the named method, public or not, on every component; as the engine
        /// delivers physics contacts and animation events.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A component without the method is skipped silently, whereas Unity's SendMessage
                // by default logs an error when no receiver is found.
                MethodInfo m = Engine.Method(c.GetType(), methodName);
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual void OnAttach()
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            r.Step();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Positions are world positions only, so moving a parent does not move its children,
        /// unlike Unity's hierarchy.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float length = Vector3.Distance(target.position, position);
            if (length > 0f)
            {
                rotation = Quaternion.Euler(MathF.Asin(-d.y / length) * 180f / MathF.PI, MathF.Atan2(d.x, d.z) * 180f / MathF.PI, 0f);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>Stand-in only: the player loop, scene registry, input and prefabs that Unity's
    /// editor and runtime provide.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float time, Object obj)> destroys = new List<(float, Object)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene = "", pendingScene;
        static bool pressPending;

        /// <summary>Code that builds the scene of that name, run by SceneManager.LoadScene.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Keeps an object out of the running scene, as a prefab asset.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            return go;
        }

        /// <summary>A press at a screen point, seen by Input during the next frame.</summary>
        public static void Press(float x, float y)
        {
            pressPending = true;
            Input.mousePosition = new Vector3(x, y, 0f);
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                OneFrame();
            }
        }

        static void OneFrame()
        {
            Time.time += Time.deltaTime;
            Input.down = pressPending;
            pressPending = false;
            Run("Start");
            if (Time.timeScale != 0f)
            {
                // FixedUpdate runs once per frame unless timeScale is 0. Unity steps it by
                // accumulated scaled time, so at timeScale 0.5 it would run about every other
                // frame.
                Run("FixedUpdate");
            }
            Run("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeSelf)
                {
                    routines.Remove(r);
                }
                else if (Time.time >= r.wakeAt)
                {
                    r.Step();
                }
            }
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToArray())
            {
                destroys.Remove(d);
                // Only GameObjects are removed here: destroying a component does nothing, whereas
                // Unity removes that component.
                Kill(d.obj as GameObject);
            }
            Input.down = false;
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                objects.ToList().ForEach(Kill);
                routines.Clear();
                destroys.Clear();
                activeScene = scene;
                scenes[scene]();
            }
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.enabled && b.gameObject.active && !b.destroyed && b.started == (message != "Start"))
                {
                    b.started = true;
                    Call(b, message);
                }
            }
        }

        /// <summary>
        /// This checks each object's own flag, not its parents', so a child under an inactive
        /// parent still updates and is still found by searches, unlike Unity, which uses
        /// activeInHierarchy.
        /// </summary>
        internal static IEnumerable<GameObject> Live() => objects.Where(go => go.active).ToArray();

        static MonoBehaviour[] Behaviours() =>
            Live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                m = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        static void Call(MonoBehaviour b, string message) => Method(b.GetType(), message)?.Invoke(b, null);

        /// <summary>Awake once and OnEnable each time, when the component is live in the scene.</summary>
        internal static void Enable(Component c)
        {
            GameObject go = c.gameObject;
            if (c is MonoBehaviour b && go.active && !go.prefab && !go.destroyed)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        static void Kill(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            // No OnDisable or OnDestroy is called here, unlike Unity, and that includes every
            // object cleared by a scene load.
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var go = new GameObject(original.name + "(Clone)") { tag = original.tag, active = false };
            go.transform.position = position;
            go.transform.rotation = rotation;
            // Only the object's own components are copied; child objects are not cloned, unlike
            // Unity's Instantiate.
            foreach (Component c in original.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            f.SetValue(copy, f.GetValue(c));
                        }
                    }
                }
                go.Attach(copy);
            }
            go.SetActive(original.active);
            return go;
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float wakeAt;

            internal void Step()
            {
                if (!body.MoveNext())
                {
                    routines.Remove(this);
                    return;
                }
                wakeAt = Time.time + (body.Current is WaitForSeconds w ? w.seconds : 0f);
            }
        }
    }
}
