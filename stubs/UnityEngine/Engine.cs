// Stand-in for the Unity engine: the frame loop (life cycle, coroutines, destruction, scene loads)
// and Host, the small API through which a program plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the engine's host does: runs frames, moves the one pointer, presses keys.</summary>
    public static class Host
    {
        public static float frameLength = 1f / 60f;
        public static bool quit { get; internal set; }

        /// <summary>Forgets every object and all engine state, then sets the build list.</summary>
        public static void Reset(params string[] buildList)
        {
            Engine.Clear();
            SceneManager.buildList = buildList;
            SceneManager.pending = null;
            SceneManager.active = new Scene(buildList.FirstOrDefault(), 0);
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Input.Release();
            AudioListener.volume = 1;
            SetScreen(1280, 800);
            frameLength = 1f / 60f;
            quit = false;
        }

        /// <summary>Loads a scene of the build list at once, as the engine does at start.</summary>
        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            SceneManager.LoadPending();
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Keeps PlayerPrefs in this file between runs, as a phone keeps them; without it they live in memory.</summary>
        public static void KeepPlayerPrefsIn(string path) => PlayerPrefs.KeepIn(path);

        public static void Frame() => Engine.Frame();

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - frameLength / 2 && !quit; t += frameLength)
                Engine.Frame();
        }

        public static void PointerDown(Vector3 screenPoint) => Input.Press(screenPoint);
        public static void PointerMove(Vector3 screenPoint) => Input.Move(screenPoint);
        public static void PointerUp() => Input.Lift();
        public static void KeyDown(KeyCode key) => Input.KeyDown(key);
        public static void KeyUp(KeyCode key) => Input.KeyUp(key);

        /// <summary>Sends the app to the background (true) or brings it back (false).</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var script in Engine.scripts.ToList().Where(s => s.started && Engine.Runs(s)))
                Engine.Call(script, "OnApplicationPause", paused);
        }
    }

    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float time)> doomed = new List<(Object, float)>();
        static float fixedTime;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        internal static void Clear()
        {
            foreach (var o in objects.ToList())
                Kill(o);
            objects.Clear();
            scripts.Clear();
            routines.Clear();
            doomed.Clear();
            fixedTime = 0;
            Physics.Clear();
        }

        internal static bool Runs(MonoBehaviour s) => s.enabled && !s.destroyed && s.gameObject.activeInHierarchy;

        internal static void Frame()
        {
            frame++;
            float delta = Host.frameLength * Time.timeScale;
            Time.time += delta;
            Time.timeSinceLevelLoad += delta;
            Time.deltaTime = delta;

            // Here Awake runs at the start of the next frame for each script not yet woken. Unity
            // calls it at once, when an active object is created or instantiated or gets the
            // script added.
            foreach (var s in scripts.ToList().Where(s => !s.awoken && !s.destroyed && s.gameObject.activeInHierarchy))
            {
                s.awoken = true;
                Call(s, "Awake");
            }
            foreach (var s in scripts.ToList().Where(s => s.awoken && !s.started && Runs(s)))
            {
                s.started = true;
                if (Call(s, "Start") is IEnumerator start)
                    StartCoroutine(s, start);
            }

            fixedTime += delta;
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = delta;

            CallAll("Update");
            foreach (var r in routines.ToList())
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frame > r.frame && Time.time >= r.until && !Step(r))
                    routines.Remove(r);
            CallAll("LateUpdate");

            Input.EndFrame();
            var due = doomed.Where(d => d.time <= Time.time).ToList();
            doomed.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due)
                Kill(d.target);
            SceneManager.LoadPending();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext())
                return false;
            r.frame = frame;
            // Only WaitForSeconds is recognised here. Any other yielded value, such as a
            // WaitForEndOfFrame, resumes on the next frame after Update, unlike Unity.
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        static void CallAll(string method)
        {
            foreach (var s in scripts.ToList().Where(s => s.started && Runs(s)))
                Call(s, method);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static object Call(MonoBehaviour script, string name, params object[] args)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Destroy(Object target, float time) => doomed.Add((target, time));

        /// <summary>Destroys a game object with its children and components, or one component.</summary>
        internal static void Kill(Object target)
        {
            if (target is GameObject o)
            {
                foreach (var child in o.transform.children.ToList())
                    Kill(child.gameObject);
                foreach (var c in o.components)
                    c.destroyed = true;
                objects.Remove(o);
                scripts.RemoveAll(s => ReferenceEquals(s.gameObject, o));
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                scripts.Remove(c as MonoBehaviour);
            }
            target.destroyed = true;
        }
    }
}
