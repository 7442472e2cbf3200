// Stand-in for the Unity engine's player loop, scenes, time, input, PlayerPrefs and log, with the
// small host side (Frame, AddScene, Set, Active, Click) that the start program and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(GameObject obj, float due)> dying = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static int activeScene = -1, pendingScene = -1;
        internal static int frame;
        const float frameLength = 0.02f;
        public static string prefsFile = "playerprefs.txt";
        public static bool quit;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        internal static string SceneName(int index) => scenes[index].name;
        public static IEnumerable<GameObject> Active => objects.Where(o => o.activeInHierarchy).ToList();
        internal static IEnumerable<T> Live<T>() => Active.SelectMany(o => o.components.OfType<T>());

        // Sets a serialized field by name, as loading a scene does.
        public static T Set<T>(this T target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        public static void Click(string name)
        {
            var button = Live<Button>().FirstOrDefault(b => b.gameObject.name == name);
            if (button && button.interactable) button.onClick.Invoke();
        }

        // Forgets every object, scene and saved value, for a fresh start.
        public static void Reset(string prefs)
        {
            objects.ToList().ForEach(Kill);
            scenes.Clear(); dying.Clear(); routines.Clear(); held.Clear(); Physics2D.touching.Clear();
            activeScene = pendingScene = -1;
            quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            prefsFile = prefs;
            PlayerPrefs.values = null;
        }

        // Runs one frame with the keys held; true when it loaded a scene.
        public static bool Frame(params KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            frame++;
            Time.deltaTime = frameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            Each("Start");
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var r in routines.ToList())
                if (!r.owner || (r.frame < frame && (r.body.Current is WaitForSecondsRealtime ? frame : Time.time) >= r.due && !r.Step()))
                    routines.Remove(r);
            Reap();
            if (pendingScene < 0) return false;
            objects.Where(o => !Line(o).Last().keep).ToList().ForEach(Kill);
            activeScene = pendingScene;
            pendingScene = -1;
            scenes[activeScene].build();
            Reap();
            return true;
        }

        // Start goes to the scripts not yet started, every other message to the started ones.
        static void Each(string message)
        {
            foreach (var script in Live<MonoBehaviour>().ToList())
                if (script && script.gameObject.activeInHierarchy && (message == "Start") != script.started)
                {
                    script.started |= message == "Start";
                    Call(script, message);
                }
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
                if (script && target.activeInHierarchy) Call(script, message, argument);
        }

        // A script's exception is logged and the loop goes on, as in the engine.
        static void Call(MonoBehaviour script, string message, params object[] arguments)
        {
            try
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Wake()
        {
            foreach (var script in Live<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (routine.Step()) routines.Add(routine);
        }

        // Runs to the next yield; null resumes next frame, WaitForSeconds once that much scaled time
        // passed, WaitForSecondsRealtime once frames of that many seconds passed whatever the time scale.
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float due;
            public bool Step()
            {
                if (!body.MoveNext()) return false;
                frame = Host.frame;
                due = body.Current is WaitForSeconds wait ? Time.time + wait.seconds
                    : body.Current is WaitForSecondsRealtime realWait ? frame + MathF.Round(realWait.seconds / frameLength) : 0;
                return true;
            }
        }

        internal static void Destroy(GameObject obj, float t) => dying.Add((obj, Time.time + t));

        static void Reap()
        {
            foreach (var d in dying.Where(d => Time.time >= d.due).ToList())
            {
                Kill(d.obj);
                dying.Remove(d);
            }
        }

        // Removes the object with its children and components.
        static void Kill(GameObject obj)
        {
            foreach (var o in objects.Where(o => Line(o).Contains(obj)).ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
        }

        // The object, its parent, and so on up to its root.
        static IEnumerable<GameObject> Line(GameObject o)
        {
            for (var t = o.transform; !ReferenceEquals(t, null); t = t.parent) yield return t.gameObject;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { Space, Escape, LeftArrow, RightArrow, A, D }

    public static class Input
    {
        static bool Held(KeyCode a, KeyCode b) => Host.held.Contains(a) || Host.held.Contains(b);
        public static float GetAxisRaw(string axis) =>
            axis == "Horizontal" ? (Held(KeyCode.RightArrow, KeyCode.D) ? 1 : 0) - (Held(KeyCode.LeftArrow, KeyCode.A) ? 1 : 0) : 0;
        public static bool GetKeyDown(KeyCode key) => Host.held.Contains(key) && !Host.before.Contains(key);
        public static bool GetButtonDown(string button) => button == "Jump" && GetKeyDown(KeyCode.Space);
    }

    // Ints by key, read from a plain text file of key=value lines at first use, written by Save.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(Host.prefsFile)
            ? File.ReadLines(Host.prefsFile).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(Host.prefsFile, Values.Select(p => p.Key + "=" + p.Value));
    }

    // The engine's log goes to standard error; standard output holds what the player sees and hears.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        public readonly float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Loads at the end of the frame: every object not kept is removed, then the scene is built.
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName(Host.activeScene), buildIndex = Host.activeScene };
    }
}
