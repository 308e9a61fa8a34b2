// A stand-in for the Unity engine: the player loop that the host steps, time, input, saved settings,
// resources, logging and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the engine: it boots a scene with its scene builder and steps frames.
    public static class Engine
    {
        const float FrameTime = 1 / 60f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static HashSet<string> ButtonsPressed = new HashSet<string>(), ButtonsDown = new HashSet<string>();
        internal static int SceneToLoad = -1;
        static Action<int> buildScene;

        public static void Boot(Action<int> sceneBuilder, int scene)
        {
            buildScene = sceneBuilder;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.Values.Clear();
            ButtonsPressed.Clear();
            Load(scene);
        }

        // The button is down in the next frame.
        public static void Press(string button) => ButtonsPressed.Add(button);

        public static void Frame()
        {
            ButtonsDown = ButtonsPressed;
            ButtonsPressed = new HashSet<string>();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            CallAll("Update");
            foreach (Coroutine coroutine in Coroutines.ToList())
            {
                if (!coroutine.done && (coroutine.waitingFor == null || coroutine.waitingFor.done))
                {
                    Resume(coroutine);
                }
            }
            CallAll("LateUpdate");
            foreach (var invoke in Invokes.Where(i => i.due <= Time.time).ToList())
            {
                Invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
            if (SceneToLoad >= 0)
            {
                Load(SceneToLoad);
            }
        }

        static void Load(int scene)
        {
            SceneToLoad = -1;
            Objects.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            buildScene(scene);
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null && o.activeSelf).ToList())
            {
                Enable(root);
            }
        }

        // Awake (the first time) and OnEnable for the behaviours of an object that has become active, and of its active children.
        internal static void Enable(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                Call(behaviour, "OnEnable");
            }
            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Enable(child.gameObject);
                }
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (coroutine.owner.gameObject.activeInHierarchy && coroutine.routine.MoveNext())
            {
                // Only a yielded Coroutine makes this one wait; any other value resumes it on the
                // next frame, whereas Unity's yield instructions such as WaitForSeconds wait their
                // time.
                coroutine.waitingFor = coroutine.routine.Current as Coroutine;
                return;
            }
            coroutine.done = true;
            Coroutines.Remove(coroutine);
        }

        static List<MonoBehaviour> Running() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void CallAll(string method)
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }

        /// <summary>
        /// An iterator Start is only invoked here, and its result is discarded, so its body never
        /// runs; Unity runs such a Start as a coroutine.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>
        /// A button name that was never pressed gives false here, while Unity throws for a button
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => Engine.ButtonsDown.Contains(buttonName);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> Values = new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
    }

    // No art exists: each asset is a blank placeholder named after its path.
    public static class Resources
    {
        /// <summary>
        /// This is never null, while Unity's Load gives null for a path with no asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Both draw calls are empty here; in Unity they draw in the scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.SceneManagement
{
    // The host's scene builder makes the scene at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.SceneToLoad = sceneBuildIndex;
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.SceneToLoad = sceneBuildIndex;
    }
}
