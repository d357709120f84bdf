// Stand-in for the Unity engine: objects, components, scripts, coroutines, scenes and the frame
// loop, plainly. The Engine class is the host's side: one frame at a time, and a fresh start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        static readonly List<Object> toDestroy = new List<Object>();

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { toDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // This marks the target's root as kept, unlike Unity, which keeps only root objects
            // and warns for any other.
            Transform root = target is GameObject g ? g.transform : ((Component)target).transform;
            while (root.parent != null)
                root = root.parent;
            root.gameObject.kept = true;
        }

        // The copy comes out active, as one made from a prefab asset.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the children are not copied, and each component is a member-by-member
            // copy of the original's fields.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component part in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)part.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.components.Add(clone);
            }
            Engine.Wake(copy);
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal static void DestroyPending()
        {
            foreach (Object obj in toDestroy.ToList())
                Remove(obj);
            toDestroy.Clear();
        }

        internal static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c)
                c.gameObject.components.Remove(c);
            if (obj is GameObject g)
            {
                GameObject.all.Remove(g);
                g.transform.parent = null;
                foreach (Component part in g.components)
                    part.destroyed = true;
                foreach (Transform child in g.transform.children.ToList())
                    Remove(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        // Calls the method, private or public, on each of the object's scripts.
        public void SendMessage(string methodName, object value)
        {
            // Unlike Unity, a message that no script has a method for is dropped silently, and
            // inactive objects receive it too. Unity raises a no-receiver error by default and
            // sends nothing to inactive objects.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// Unlike Unity, position is a plain world value: moving a parent does not move its
        /// children, and setting parent changes no position.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wakeAt;
        }

        internal static bool building;
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// One frame: Start where due, FixedUpdate, Update, coroutines; then destroys and a pending
        /// scene load take effect.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.step * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                if (Call(script, "Start") is IEnumerator routine)
                    StartCoroutine(script, routine);
            }
            // FixedUpdate runs once per frame here, even at time scale 0. Unity runs it as often
            // as its fixed timestep fits, and not at all while time is stopped.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour script in scripts.Where(s => s.gameObject.activeInHierarchy))
                    Call(script, message);
            foreach (Routine routine in routines.ToList())
            {
                // Unlike Unity, a coroutine stops only when its owner is destroyed, not when its
                // object is deactivated.
                if (routine.owner.destroyed)
                    routines.Remove(routine);
                else if (Time.time >= routine.wakeAt)
                    Step(routine);
            }
            Object.DestroyPending();
            SceneManager.LoadPending();
        }

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToList())
                Object.Remove(g);
            Object.DestroyPending();
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.NextFrame();
            PlayerPrefs.DeleteAll();
            Debug.lines.Clear();
            AndroidJavaObject.calls.Clear();
            SceneManager.pending = null;
        }

        // Awake for the scripts of an active object and its children, once each, unless a scene is
        // being built: those wake when it is done.
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy)
                return;
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static object Call(MonoBehaviour script, string methodName, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            object[] given = method.GetParameters().Length == 0 ? null : args;
            return method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, given, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
                routines.Remove(routine);
            else
                routine.wakeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;
        public static string loadedScene { get; private set; }

        public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            loadedScene = pending;
            pending = null;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
                Object.Remove(g);
            Engine.building = true;
            scenes[loadedScene]();
            Engine.building = false;
            Debug.Log("Scene " + loadedScene + " loaded");
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList())
                Engine.Wake(g);
        }
    }
}
