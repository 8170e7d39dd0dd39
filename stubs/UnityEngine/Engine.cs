// A stand-in for Unity: scripts' lifecycle, coroutines, the player loop, time, input, scenes,
// PlayerPrefs in a file, the log and the attributes that the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.done = true;
            }
            coroutines.Clear();
        }

        /// <summary>Awake the first time, then OnEnable.</summary>
        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    // A message method that returns IEnumerator is only invoked here and its
                    // iterator dropped, so its body never runs; Unity starts such a Start as a
                    // coroutine.
                    PlayerLoop.Guard(() => method.Invoke(this, null));
                    return;
                }
            }
        }

        internal bool awake => awoken;
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        internal bool done;
        int resumeFrame;
        float resumeTime;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal bool Ready => !done && Time.frameCount >= resumeFrame && Time.time >= resumeTime;

        /// <summary>Runs to the next yield and notes what it waits for.</summary>
        internal void Step()
        {
            bool more = false;
            PlayerLoop.Guard(() => more = routine.MoveNext());
            if (!more)
            {
                done = true;
                return;
            }
            resumeFrame = Time.frameCount + 1;
            // Any yielded value other than WaitForSeconds waits one frame, a nested Coroutine
            // included, which Unity waits for until it ends.
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The host's side of the stand-in: runs one frame at a time (Start, Update, coroutines, a
    /// pending scene load) with a fixed step of game time.
    /// </summary>
    public static class PlayerLoop
    {
        public static float step = 0.02f;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void RunFrame()
        {
            Time.frameCount++;
            Time.deltaTime = step;
            // Game time is the frame count times a fixed step, not measured frame time as in
            // Unity.
            Time.time = Time.frameCount * step;
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.awake && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours().Where(b => b.started))
            {
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.Ready)
                    coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
            Input.keysDown.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>Back to no scene, frame 0 and no quit request, for a new run of the player.</summary>
        public static void Reset()
        {
            SceneManager.Unload();
            Time.frameCount = 0;
            Time.time = 0;
            Input.keysDown.Clear();
            Application.quitRequested = false;
        }

        static MonoBehaviour[] ActiveBehaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        /// <summary>An exception thrown inside a script is logged and the player goes on.</summary>
        internal static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>The host presses a key; GetKeyDown sees it during the next frame only.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// The program's own folder, not Unity's data folder.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        /// <summary>
        /// Only logs and sets a flag that the host polls; a Unity player would close.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes unless the host sets them, where Unity reports the real screen.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    /// <summary>Keys and strings kept in a file, written at every change.</summary>
    public static class PlayerPrefs
    {
        static string path = "playerprefs.txt";
        static Dictionary<string, string> values;

        /// <summary>The host names the file that holds the keys; it is read at the first access.</summary>
        public static void UseFile(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(path, Values.Select(pair => Escape(pair.Key) + "\t" + Escape(pair.Value)));
        }

        static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string text)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    result.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The host's builders of the scenes, by name; each makes the scene's objects.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        static string activeScene = string.Empty;
        static string pendingScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>The scene is swapped at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => pendingScene = sceneName;

        /// <summary>Takes objects built for the scene out of it, as a prefab that is only ever cloned.</summary>
        public static void MoveToAssets(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MoveToAssets(child.gameObject);
            }
        }

        internal static void LoadPending()
        {
            if (pendingScene == null)
                return;
            string sceneName = pendingScene;
            Unload();
            activeScene = sceneName;
            loading = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray().Where(go => go.activeInHierarchy))
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    behaviour.Enable();
                }
            }
        }

        internal static void Unload()
        {
            foreach (MonoBehaviour behaviour in objects.SelectMany(go => go.components).OfType<MonoBehaviour>())
            {
                behaviour.StopAllCoroutines();
            }
            // Objects are dropped without OnDisable or OnDestroy, which Unity calls when a scene
            // unloads.
            objects.Clear();
            PlayerLoop.coroutines.Clear();
            activeScene = string.Empty;
            pendingScene = null;
        }
    }
}
