// Stand-in for the Unity engine, which no registry serves: the core that the scripts in src/ run on.
// Objects and components, the transform tree, engine messages, coroutines, triggers and scene loads.
// Engine is the stand-in's own door for its host: scene builders by build index, and one frame.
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

        /// <summary>
        /// Only null counts as false here; Unity's conversion is also false for a destroyed object,
        /// whereas here an old reference to one stays true.
        /// </summary>
        public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);

        /// <summary>
        /// Removes the object and its children at once and accepts only a GameObject; Unity's
        /// Destroy waits until the end of the current frame and also accepts a component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag: unlike Unity, it sends no OnEnable, OnDisable or first Awake to the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake reaches the script only if the object is active now; Unity instead sends it
            // when an inactive object is first activated.
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        // As in Unity, a destroyed object can't be reached through an old reference.
        public T GetComponent<T>() where T : class =>
            destroyed ? throw new InvalidOperationException($"The object {name} has been destroyed but you are still trying to access it.") : components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        // Self first, then the children, depth first; active objects only.
        public T GetComponentInChildren<T>() where T : class =>
            !activeInHierarchy ? null : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
    }

    // Position and turn about z, both kept relative to the parent, so a child follows its parent.
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private float angle;

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        private float turn => (parent ? parent.turn : 0) + angle;

        public Vector3 position
        {
            get => parent ? parent.position + Turn(localPosition, parent.turn) : localPosition;
            set => localPosition = parent ? Turn(value - parent.position, -parent.turn) : value;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, turn);
            set => angle = value.z - (parent ? parent.turn : 0);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 up => Turn(new Vector3(0, 1, 0), turn);

        /// <summary>
        /// Only the z angle is applied; Unity's Rotate also turns about x and y.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => angle += zAngle;

        // Keeps the world position and turn, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 at = position;
            Quaternion turned = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = at;
            rotation = turned;
        }

        public void SetAsFirstSibling()
        {
            if (!parent) return;
            parent.children.Remove(this);
            parent.children.Insert(0, this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad;
            return new Vector3(v.x * MathF.Cos(r) - v.y * MathF.Sin(r), v.x * MathF.Sin(r) + v.y * MathF.Cos(r), v.z);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    // Not Unity's: what the host calls. It registers a builder for each scene and runs frames.
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene { get; private set; } = -1;
        internal static int pending = -1;
        private static int frame;
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float until;
        }

        // One frame: a pending scene load, Start, physics and triggers, Update, then coroutines.
        public static void Frame(float step = 1f / 60)
        {
            if (pending >= 0) Load();
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = Input.pressed;
            Input.pressed = new HashSet<string>();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Physics();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.started)) Send(behaviour, "Update");
            foreach (Routine routine in routines.ToList().Where(r => r.frame < frame && Time.time >= r.until)) Step(routine);
        }

        // Calls a script's message, private or public, while its object is active.
        public static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (target is MonoBehaviour && target.gameObject.activeInHierarchy && method?.GetParameters().Length == args.Length)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Clears the world and the engine's state, as a new run of the game.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            pending = scene = -1;
            Time.timeScale = 1;
            Time.time = 0;
            Input.axes.Clear();
            Input.pressed.Clear();
            Input.mouseHeld = false;
            PlayerPrefs.values.Clear();
            Screen.currentResolution = Screen.resolutions[1];
            Screen.fullScreen = true;
            QualitySettings.level = 0;
            Application.quit = false;
        }

        internal static List<T> Live<T>() where T : class =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().Where(c => !(c is Behaviour b) || b.enabled).ToList();

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.owner.gameObject.activeInHierarchy || !routine.steps.MoveNext()) return;
            routine.frame = frame;
            routine.until = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(routine);
        }

        internal static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Transform child in obj.transform) Remove(child.gameObject);
        }

        private static void Load()
        {
            int index = pending;
            pending = -1;
            if (!scenes.TryGetValue(index, out Action build))
            {
                Console.Error.WriteLine($"Scene {index} couldn't be loaded: it is not in the build.");
                return;
            }
            foreach (GameObject obj in objects.Where(o => !o.transform.parent && !o.kept).ToList()) Remove(obj);
            scene = index;
            build();
        }

        // Bodies move by their velocity; overlapping colliders, one a trigger, get enter, stay and exit.
        private static void Physics()
        {
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
            List<Collider2D> colliders = Live<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if ((a.isTrigger || b.isTrigger) && Mathf.Abs(d.x) * 2 < a.size.x + b.size.x && Mathf.Abs(d.y) * 2 < a.size.y + b.size.y)
                        now.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in now) Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach ((Collider2D a, Collider2D b) in touching.Where(pair => !now.Contains(pair))) Touch(a, b, "OnTriggerExit2D");
            touching = now;
        }

        private static void Touch(Collider2D a, Collider2D b, string message)
        {
            foreach (Component script in a.gameObject.components.ToList()) Send(script, message, b);
            foreach (Component script in b.gameObject.components.ToList()) Send(script, message, a);
        }
    }
}
