// A stand-in for the Unity engine, not Unity itself: objects, components, the frame loop,
// coroutines and scenes, with only the members that the game's scripts and the example use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones the object with its components and children under parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // The copy keeps the original's name here, while Unity's Instantiate adds "(Clone)" to
            // it.
            return original.Clone(parent);
        }

        public static void Destroy(GameObject obj, float t)
        {
            // Even with t 0, the object stays until a later Step removes it at the start of that
            // frame, while Unity destroys it after the current frame's Update loop.
            PlayerLoop.destroyAt[obj] = Time.time + t;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject obj in PlayerLoop.objects)
            {
                T component = obj.GetComponent<T>();
                if (component != null && obj.activeInHierarchy)
                    return component;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal bool destroyed;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<Component> Components => components;

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also call OnEnable or OnDisable.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Step here, while Unity calls it during AddComponent on an
            // active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                // Each component is copied shallowly, so references to the original's own children
                // still point at them, where Unity points them at the copy's children.
                Component clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Clone(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            PlayerLoop.objects.Remove(this);
            while (transform.childCount > 0)
                transform.GetChild(0).gameObject.Remove();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>World position is the parent's position plus localPosition; rotation is kept as set.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The parent's rotation is ignored here, unlike in Unity, where it turns the local
            // offset.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            parent = parentTransform;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Runs the first step at once; the rest resume after Update, as the yields ask.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(this, routine);
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The player's frame loop: the host calls Step once a frame.</summary>
    public static class PlayerLoop
    {
        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int resumeFrame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds waits one frame here, while Unity
                // waits for a yielded coroutine to finish.
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add(new Coroutine { owner = owner, routine = routine, resumeAt = Time.time + (wait == null ? 0 : wait.seconds), resumeFrame = frameCount + 1 });
            }
        }

        internal static void Clear()
        {
            foreach (GameObject obj in objects)
                obj.destroyed = true;
            objects = new List<GameObject>();
            destroyAt.Clear();
            coroutines.Clear();
        }

        public static void Step()
        {
            SceneManager.ApplyLoad();
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (KeyValuePair<GameObject, float> due in new List<KeyValuePair<GameObject, float>>(destroyAt))
            {
                if (due.Value <= Time.time)
                {
                    destroyAt.Remove(due.Key);
                    due.Key.Remove();
                }
            }

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in objects)
                foreach (Component component in obj.Components)
                    if (component is MonoBehaviour behaviour)
                        behaviours.Add(behaviour);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                // Start runs here even on a disabled behaviour, while Unity calls Start only once
                // the behaviour is enabled.
                if (behaviour.awoken && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            CallStarted(behaviours, "Update");

            foreach (Coroutine coroutine in new List<Coroutine>(coroutines))
            {
                if (!coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (frameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeAt)
                {
                    coroutines.Remove(coroutine);
                    Resume(coroutine.owner, coroutine.routine);
                }
            }

            CallStarted(behaviours, "LateUpdate");
            Input.EndFrame();
        }

        static void CallStarted(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    behaviour.Call(method);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return PlayerLoop.objects.FindAll(obj => obj.transform.parent == null).ToArray();
        }
    }

    /// <summary>A load takes effect at the start of the next frame: the old objects and their
    /// coroutines are gone and the code registered under the name builds the scene again.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeScene, pendingScene;

        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        internal static void ApplyLoad()
        {
            if (pendingScene == null)
                return;
            PlayerLoop.Clear();
            activeScene = pendingScene;
            pendingScene = null;
            builders[activeScene]();
        }
    }
}
