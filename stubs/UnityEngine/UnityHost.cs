// Stand-in for the Unity 4 engine (UnityEngine.dll), not Unity itself. UnityHost is the
// stand-in's own control surface, used by the start (host/) and the tests in place of the
// Unity player: it runs frames (Awake, OnEnable, Start, FixedUpdate, the physics step, Update,
// LateUpdate, OnGUI, OnDisable, OnDestroy called by name, coroutines and Invoke), loads levels
// (a level is an engine asset: it loads empty and the host is told its name), and holds the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>Seconds of game time that one frame lasts (before Time.timeScale).</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Raised when a level has been loaded, with its name: the host or a test builds what the scene would hold.</summary>
        public static event Action<string> LevelLoaded;

        /// <summary>Raised for each Debug.Log* call and for each exception a script throws.</summary>
        public static event Action<LogType, string> LogMessage;

        /// <summary>The errors and exceptions logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        static string pendingLevel;
        static bool pendingAdditive;
        static AsyncOperation pendingOperation;
        static string resourcesPath, dataPath;

        /// <summary>The folder Resources.Load reads (UNITY_RESOURCES_PATH, else the nearest Resources/ folder above the working or program folder).</summary>
        public static string ResourcesPath
        {
            get { return resourcesPath ?? (resourcesPath = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") ?? FindResources()); }
            set { resourcesPath = value; Resources.ClearCache(); }
        }

        /// <summary>The folder that keeps PlayerPrefs and persistentDataPath (UNITY_DATA_PATH, else ./data).</summary>
        public static string DataPath
        {
            get { return dataPath ?? (dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data")); }
            set { dataPath = value; PlayerPrefs.Reload(); }
        }

        static string FindResources()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            RunStarts();
            Call("FixedUpdate");
            Physics.Simulate();
            Coroutines.Resume(Coroutines.Phase.FixedUpdate);
            RunStarts();
            Call("Update");
            Invoker.Tick();
            Coroutines.Resume(Coroutines.Phase.Update);
            RunStarts();
            Call("LateUpdate");
            Call("OnGUI");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            EndFrame();
            Input.EndFrame();
            GUI.EndFrame();
        }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames until the condition holds; false if it still fails after maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        /// <summary>Destroys every object, clears the log, time, input and loaded level, and rereads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            delayedDestroys.Clear();
            Coroutines.Clear();
            Invoker.Clear();
            pendingLevel = null;
            pendingOperation = null;
            Application.loadedLevelName = "";
            Time.Reset();
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            Input.EndFrame();
            Errors.Clear();
            Resources.ClearCache();
            PlayerPrefs.Reload();
        }

        /// <summary>Presses a key for the next frame (Input.GetKeyDown, then GetKeyUp a frame later).</summary>
        public static void PressKey(KeyCode key) { Input.down.Add(key); Input.releaseNext.Add(key); }

        /// <summary>The touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        /// <summary>In the next frame's OnGUI, the button with this text (its n-th of that text in the pass) answers that it was clicked.</summary>
        public static void ClickButton(string text, int occurrence = 0) { GUI.Click(text, occurrence); }

        /// <summary>In the next frame's OnGUI, the text field that follows the label or box with this text gives back this text.</summary>
        public static void TypeText(string afterLabel, string text) { GUI.Type(afterLabel, text); }

        /// <summary>Puts an asset (a prefab, a model, a texture…) at a Resources path: Resources.Load gives it back.</summary>
        public static void SetResource(string path, Object asset) { Resources.Set(path, asset); }

        /// <summary>A prefab: a GameObject that is an asset, outside the scene, to be instantiated.</summary>
        public static GameObject NewPrefab(string name) { return new GameObject(name, true); }

        internal static void Log(LogType type, string message)
        {
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) Errors.Add(message);
            Action<LogType, string> h = LogMessage;
            if (h != null) h(type, message);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Instantiated(GameObject root)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            Collect(root, found, false);
            behaviours.AddRange(found);
            foreach (MonoBehaviour mb in found)
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Collect(GameObject go, List<MonoBehaviour> into, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) return;
            foreach (Component c in go.components)
                if (c is MonoBehaviour) into.Add((MonoBehaviour)c);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, into, activeOnly);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallOn(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                CallOn(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                CallOn(mb, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            found.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (Transform t in go.transform.children) Collect(t.gameObject, found, true);
            foreach (MonoBehaviour mb in found)
            {
                if (mb.destroyed) continue;
                if (active) Wake(mb);
                else
                {
                    Sleep(mb);
                    Coroutines.Stop(mb, c => true);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.gameObject.activeInHierarchy || mb.destroyed) return;
            if (mb.enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static void ComponentDestroyed(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            Sleep(mb);
            Coroutines.Stop(mb, x => true);
            Invoker.Cancel(mb, null);
            if (mb.awoken) CallOn(mb, "OnDestroy");
            behaviours.Remove(mb);
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                MethodInfo m = Messages.Find(mb.GetType(), "Start", null);
                if (m == null || m.GetParameters().Length != 0) continue;
                try
                {
                    object r = m.Invoke(mb, null);
                    if (r is System.Collections.IEnumerator) Coroutines.Start(mb, (System.Collections.IEnumerator)r, "Start");
                }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Live(mb)) CallOn(mb, method);
        }

        static void CallOn(MonoBehaviour mb, string method)
        {
            foreach (MethodInfo m in Messages.FindAll(mb.GetType(), method))
            {
                if (m.GetParameters().Length != 0) continue;
                try { m.Invoke(mb, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        // ---- end of frame: destroys and level loads ----

        static void EndFrame()
        {
            for (int i = delayedDestroys.Count - 1; i >= 0; i--)
            {
                if (delayedDestroys[i].Key > Time.time) continue;
                destroyQueue.Add(delayedDestroys[i].Value);
                delayedDestroys.RemoveAt(i);
            }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) if (!o.destroyed) o.DestroyNow();
            }
            if (pendingLevel != null) FinishLoad();
        }

        internal static AsyncOperation RequestLoad(string name, bool additive)
        {
            pendingLevel = name;
            pendingAdditive = additive;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        static void FinishLoad()
        {
            string name = pendingLevel;
            AsyncOperation op = pendingOperation;
            pendingLevel = null;
            pendingOperation = null;
            if (!pendingAdditive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) go.DestroyNow();
                Application.loadedLevelName = name;
                Time.LevelLoaded();
            }
            Debug.Log("Loaded level " + name + (pendingAdditive ? " (additive)" : ""));
            Action<string> h = LevelLoaded;
            if (h != null) h(name);
            op.isDone = true;
            op.progress = 1f;
        }
    }
}
