// Stand-in for the Unity engine, not the engine: the frame loop that the host calls, time, input,
// saved settings and scene loading, with only the members that src/, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: the scene's objects and one call a frame.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();

        // Set by Application.Quit; the host stops calling Frame.
        public static bool Quitting;

        /// <summary>
        /// One frame of a fixed 0.02 s: a pending scene load, Start for behaviours not started yet,
        /// FixedUpdate and the Rigidbody step, Update, then what Destroy marked goes and Time advances.
        /// </summary>
        public static void Frame()
        {
            SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>())
            {
                if (!behaviour.awake) { Awake(behaviour); }
                if (!behaviour.started) { behaviour.started = true; behaviour.Send("Start"); }
            }
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>()) { behaviour.Send("FixedUpdate"); }
            foreach (Rigidbody body in Running<Rigidbody>()) { body.Step(Time.deltaTime); }
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>()) { behaviour.Send("Update"); }

            doomed.ForEach(o => o.destroyed = true);
            doomed.Clear();
            objects.RemoveAll(g => !g);
            Input.EndFrame();
            Time.timeSinceLevelLoad += Time.deltaTime;
        }

        // Enabled components on active objects only.
        static T[] Running<T>() where T : Component =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !(c is Behaviour b) || b.enabled).ToArray();

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awake = true;
            behaviour.Send("Awake");
        }

        // As the engine's serializer does, a null field of a [Serializable] class gets a new instance.
        internal static void Deserialize(object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(target) == null && type.IsClass && type != typeof(string)
                    && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type))
                {
                    object value = Activator.CreateInstance(type);
                    Deserialize(value);
                    field.SetValue(target, value);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { Space, Equals, Minus, F1, F6, F11, Q, R, X }

    public static class Input
    {
        // Fed by the host: the keys (by KeyCode name) and buttons held this frame, and each axis set up.
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        static HashSet<string> heldBefore = new HashSet<string>();

        public static bool GetKey(KeyCode key) => Held.Contains(key.ToString());

        // True in the one frame in which the key is released.
        public static bool GetKeyUp(KeyCode key) => GetButtonUp(key.ToString());

        public static bool GetButtonUp(string buttonName) => heldBefore.Contains(buttonName) && !Held.Contains(buttonName);

        public static float GetAxis(string axisName) =>
            Axes.TryGetValue(axisName, out float value) ? value : throw new ArgumentException("Input Axis " + axisName + " is not setup.");

        internal static void EndFrame() => heldBefore = new HashSet<string>(Held);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        // Kept in a file, so a second run reads what the first saved. The host may point it elsewhere.
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static float GetFloat(string key) => Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        public static void Quit() => Host.Quitting = true;
    }

    public static class Screen
    {
        public static bool fullScreen;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Action pending;

        // Host side: how to build the scene of that name.
        public static void AddScene(string sceneName, Action build) => scenes[sceneName] = build;

        // The scene loads at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
            {
                pending = scenes[sceneName];
            }
            else
            {
                Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
        }

        // Every object that DontDestroyOnLoad did not keep goes, and the scene is built anew.
        internal static void LoadPending()
        {
            if (pending == null) { return; }
            Host.objects.Where(g => !g.kept && g.transform.parent == null).ToList().ForEach(g => g.destroyed = true);
            Host.objects.RemoveAll(g => !g);
            Time.timeSinceLevelLoad = 0;
            Action build = pending;
            pending = null;
            build();
        }
    }
}
