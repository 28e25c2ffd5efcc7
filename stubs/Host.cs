// Stand-in for the engine's player loop, with the few members only the host calls: run a frame,
// set touches, register scene builders, mark prefabs, choose the save folder and screen size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due; }
        internal class Routine { public MonoBehaviour target; public IEnumerator body; public float due; public int frame; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Routine> routines = new List<Routine>();
        internal static Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        internal static Scene activeScene = new Scene("", -1);
        internal static string pendingScene;
        internal static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
        internal static int width = 1080, height = 1920, frame;
        static float fixedTime;

        public static string SaveFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "arcade-game");
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            sceneIndex[name] = buildIndex;
            builders[name] = build;
        }

        public static void ScreenSize(int screenWidth, int screenHeight)
        {
            width = screenWidth;
            height = screenHeight;
        }

        // A touch for the next frame only.
        public static void Touch(Vector2 position, TouchPhase phase)
        {
            nextTouches.Add(new Touch { position = position, phase = phase });
        }

        // Takes the object and its children out of the scene: not found, updated or unloaded.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        public static IEnumerable<GameObject> Objects
        {
            get { foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go; }
        }

        // Clears every object, timer and setting, for a fresh start.
        public static void Reset()
        {
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); touches.Clear(); nextTouches.Clear(); Errors.Clear();
            activeScene = new Scene("", -1);
            pendingScene = null;
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Physics.touching.Clear();
            Physics.ignored = new bool[32, 32];
        }

        public static void Frame(float seconds)
        {
            touches = nextTouches;
            nextTouches = new List<Touch>();
            frame++;
            Time.unscaledDeltaTime = seconds;
            float delta = seconds * Time.timeScale;
            Time.time += delta;

            StartNew();

            Time.deltaTime = Time.fixedDeltaTime;
            // Every fixed step owed runs, with no cap like Unity's Time.maximumDeltaTime on a long
            // frame.
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step();
            }

            Time.deltaTime = delta;
            Send("Update");

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.due > Time.time + 1e-5f) continue;
                invokes.Remove(i);
                if (i.target) Call(i.target, FindMethod(i.target.GetType(), i.method), null);
            }
            foreach (Routine r in routines.ToArray())
            {
                // A routine ends only when its behaviour is destroyed. Deactivating the game
                // object does not stop it here, as it does in Unity.
                if (!r.target) routines.Remove(r);
                else if (r.frame <= frame && r.due <= Time.time + 1e-5f) Step(r);
            }

            EndFrame();
            touches.Clear();
        }

        // Awake for each new active behaviour, then Start, before its first Update.
        static void StartNew()
        {
            bool found = true;
            while (found)
            {
                found = false;
                foreach (Behaviour b in Behaviours(false))
                {
                    if (b.awoken || !b.go.activeInHierarchy) continue;
                    b.awoken = found = true;
                    // No OnEnable follows Awake in this stub, unlike Unity, which sends it to each
                    // enabled behaviour before Start.
                    Message(b, "Awake");
                }
                foreach (Behaviour b in Behaviours(true))
                {
                    if (!b.awoken || b.started) continue;
                    b.started = found = true;
                    Message(b, "Start");
                }
            }
        }

        static List<Behaviour> Behaviours(bool enabledOnly)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.destroyed && (b.enabled || !enabledOnly)) list.Add(b);
                }
            }
            return list;
        }

        internal static void Send(string message)
        {
            foreach (Behaviour b in Behaviours(true))
            {
                if (b.started && b.go.activeInHierarchy && !b.destroyed) Message(b, message);
            }
        }

        internal static void Message(Component c, string message, params object[] args)
        {
            MethodInfo m = c is MonoBehaviour ? FindMethod(c.GetType(), message) : null;
            if (m != null) Call(c, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                }
            }
            return methods[key] = m;
        }

        // A script's exception is reported and the frame goes on, as in the engine.
        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
            }
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            routines.Remove(r);
            if (!more) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.due = Time.time + (wait != null ? wait.seconds : 0);
            r.frame = frame + 1;
            routines.Add(r);
        }

        /// <summary>
        /// Destroyed behaviours get no OnDisable or OnDestroy message here, unlike Unity.
        /// </summary>
        static void EndFrame()
        {
            List<Object> queue = destroyQueue;
            destroyQueue = new List<Object>();
            foreach (Object o in queue)
            {
                if (o is GameObject) DestroyTree((GameObject)o);
                else if (o is Component && !o.destroyed)
                {
                    o.destroyed = true;
                    ((Component)o).go.components.Remove((Component)o);
                }
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyTree(go);
            }
            int index;
            activeScene = new Scene(name, sceneIndex.TryGetValue(name, out index) ? index : -1);
            Action build;
            if (builders.TryGetValue(name, out build)) build();
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.transform.parentTransform = null;
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 seconds here, while Unity lets a script set Time.fixedDeltaTime.
        /// </summary>
        public static readonly float fixedDeltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Host.touches.Count; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
        public static Touch[] touches { get { return Host.touches.ToArray(); } }
    }

    public static class Screen
    {
        public static int width { get { return Host.width; } }
        public static int height { get { return Host.height; } }
        public static bool fullScreen = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first enabled camera on an active object, whatever its tag, whereas Unity
        /// looks for one tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public static class Application
    {
        /// <summary>
        /// Always Host.SaveFolder, created on each read, rather than the per-application folder
        /// Unity picks for the platform.
        /// </summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(Host.SaveFolder); return Host.SaveFolder; } }
        /// <summary>
        /// Only prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only prints, where Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { Console.WriteLine("Vibrate"); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; private set; }
        public int buildIndex { get; private set; }
        public Scene(string name, int buildIndex) : this() { this.name = name; this.buildIndex = buildIndex; }
        public static bool operator ==(Scene a, Scene b) { return a.name == b.name && a.buildIndex == b.buildIndex; }
        public static bool operator !=(Scene a, Scene b) { return !(a == b); }
        public override bool Equals(object o) { return o is Scene && this == (Scene)o; }
        public override int GetHashCode() { return (name ?? "").GetHashCode(); }
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        /// <summary>
        /// Any name is accepted. An unknown one still destroys the scene's roots at the end of the
        /// frame, while Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string name) { Host.pendingScene = name; }

        /// <summary>
        /// The mode is ignored, so Additive also unloads the scene as Single does. An unknown index
        /// changes nothing.
        /// </summary>
        public static void LoadScene(int buildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            foreach (KeyValuePair<string, int> pair in Host.sceneIndex)
            {
                if (pair.Value == buildIndex) Host.pendingScene = pair.Key;
            }
        }

        public static Scene GetActiveScene() { return Host.activeScene; }

        /// <summary>
        /// Any registered scene is returned, loaded or not, whereas Unity searches only loaded
        /// scenes.
        /// </summary>
        public static Scene GetSceneByName(string name)
        {
            int index;
            return Host.sceneIndex.TryGetValue(name, out index) ? new Scene(name, index) : new Scene("", -1);
        }
    }
}
