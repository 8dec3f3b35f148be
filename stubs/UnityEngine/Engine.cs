// Stand-in for the Unity engine: objects, components, the frame loop and scene loading, with only
// the members that this project's code calls. Every object is a UI object with a RectTransform.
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

        // Clones a GameObject with its components' field values and its children under parent.
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // Only a GameObject can be cloned here: a component passed in makes Clone fail, unlike
            // Unity, which accepts components. worldPositionStays is ignored, and components are
            // copied field by field, so references to other objects in the copied tree still point
            // at the originals, whereas Unity redirects them to the copies.
            GameObject clone = Clone(original as GameObject, parent);
            clone.name += "(Clone)";
            Host.Wake(clone);
            return clone as T;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(original.name);
            go.active = original.active;
            go.components.Clear();
            foreach (Component c in original.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.Reset();
                go.components.Add(copy);
            }
            go.transform.parent = parent;
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, go.transform);
            return go;
        }

        // The object leaves its parent at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects can be destroyed here; passing a component throws on the cast,
            // while Unity removes just that component.
            Host.destroying.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here, unlike Unity, which calls Awake during AddComponent on an active
            // object; scripts here wake on SetActive, on Instantiate or when the scene finishes
            // building.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // The object itself first, then its children depth first.
        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too, unlike Unity, whose default skips them.
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).GetComponentInChildren<T>();
            return found;
        }

        // Clears what a clone must not share with its original.
        internal virtual void Reset() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake;

        internal virtual void Wake() { }

        internal override void Reset()
        {
            awake = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Reset()
        {
            base.Reset();
            started = false;
        }

        internal override void Wake()
        {
            // Only Awake, Start and Update are ever called by the frame loop here; Unity also
            // sends OnEnable, OnDisable and OnDestroy.
            Call("Awake");
        }

        // Lifecycle methods are found by name, private ones too.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(new Host.Routine { owner = this, body = routine });
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Delay(methodName, time));
        }

        IEnumerator Delay(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal override void Reset()
        {
            children = new List<Transform>();
            parentTransform = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// The host's player loop: holds the loaded scene's objects and runs one frame per call.
    /// </summary>
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float at;
            public bool endOfFrame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static bool building;
        static int frame;
        // Called just before a pending scene load replaces the scene.
        public static Action leaving;

        public static List<GameObject> Roots()
        {
            return objects.Where(o => o.transform.parent == null).ToList();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s, unlike Unity's measured frame time, so Run turns
            // seconds into an exact frame count.
            Time.deltaTime = 1f / 60;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = Roots().SelectMany(Scripts).ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started && Live(s)))
            {
                s.started = true;
                s.Call("Start");
            }
            foreach (MonoBehaviour s in scripts.Where(s => s.started && Live(s)))
                s.Call("Update");
            foreach (Routine r in routines.ToList())
                if (!r.endOfFrame && r.frame < frame && r.at <= Time.time)
                    Resume(r);
            foreach (Routine r in routines.Where(r => r.endOfFrame).ToList())
                Resume(r);
            foreach (GameObject go in destroying)
            {
                go.transform.parent = null;
                Remove(go);
            }
            destroying.Clear();
            if (SceneManager.pending >= 0)
            {
                leaving?.Invoke();
                Build(SceneManager.Load());
            }
        }

        static bool Live(MonoBehaviour s)
        {
            return s.enabled && s.gameObject.activeInHierarchy && !s.gameObject.destroyed;
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject go)
        {
            if (!go.active)
                return Enumerable.Empty<MonoBehaviour>();
            return go.components.OfType<MonoBehaviour>().Where(s => s.awake)
                .Concat(go.transform.children.SelectMany(c => Scripts(c.gameObject)));
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        // A coroutine ends with its object.
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            // Only destruction ends a coroutine here; Unity also stops an object's coroutines when
            // it is deactivated.
            if (r.owner.gameObject.destroyed || !r.body.MoveNext())
                return;
            r.frame = frame;
            r.at = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            routines.Add(r);
        }

        // Awake, once, for each behaviour of an object that is active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                b.Wake();
            }
            foreach (Transform child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        // The old scene's objects are destroyed; the new ones wake once the whole scene is built and wired.
        static void Build(Action scene)
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            routines.Clear();
            building = true;
            scene();
            building = false;
            Roots().ForEach(Wake);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static (string name, Action build)[] scenes;
        static Scene active;
        internal static int pending = -1;

        // The host registers the scenes in build order.
        public static void Register(params (string name, Action build)[] buildScenes)
        {
            scenes = buildScenes;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            pending = Array.FindIndex(scenes, s => s.name == sceneName);
        }

        internal static Action Load()
        {
            active.name = scenes[pending].name;
            Console.WriteLine("[scene] " + active.name);
            Action build = scenes[pending].build;
            pending = -1;
            return build;
        }
    }
}
