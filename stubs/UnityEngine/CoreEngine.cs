// Stand-in for Unity's player loop, run by the host: frames with simulated time, lifecycle messages,
// coroutines, Invoke, end-of-frame destruction, and script exceptions logged while the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int s_Frame;

        public static event Action OnFrame;
        public static event Action OnReset;

        public static void Reset()
        {
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Resources.s_Assets.Clear();
            Physics.s_Touching.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Debug.Logs.Clear();
            Debug.Errors.Clear();
            Application.Reset();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.FilePath = null;
            AudioListener.volume = 1f;
            Random.Reset();
            GUILayout.Reset();
            if (OnReset != null)
            {
                OnReset();
            }
        }

        public static GameObject NewAsset(string name)
        {
            return new GameObject(name, true);
        }

        public static void RegisterAsset(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.m_IsAssetRoot = true;
            }
            Resources.s_Assets[path] = asset;
        }

        public static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            s_Frame++;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.m_Started && b.m_Awoken && Runs(b))
                {
                    b.m_Started = true;
                    CallMessage(b, "Start", null);
                }
            }
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            if (OnFrame != null)
            {
                OnFrame();
            }
            CallAll("LateUpdate");
            // Physics is stepped once per frame, after LateUpdate, using the whole frame's dt, and
            // FixedUpdate is never sent. Unity steps physics on a fixed timestep before Update,
            // zero or more times per frame, and calls FixedUpdate on each step.
            Physics.Step(dt);
            GUILayout.BeginFrame();
            CallAll("OnGUI");
            RunDestroys();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.IsInScene)
                {
                    yield return go;
                }
            }
        }

        internal static void Track(GameObject go)
        {
            s_Objects.Add(go);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    all.AddRange(go.GetComponents<MonoBehaviour>());
                }
            }
            return all;
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.enabled && b.m_GameObject.IsLive;
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_Started && Runs(b))
                {
                    CallMessage(b, method, null);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            if (s_Methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        internal static void CallMessage(Component target, string method, object arg)
        {
            MethodInfo m = null;
            if (arg != null)
            {
                m = FindMethod(target.GetType(), method, 1);
                if (m != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                {
                    m = null;
                }
            }
            object[] args = null;
            if (m == null)
            {
                m = FindMethod(target.GetType(), method, 0);
            }
            else
            {
                args = new object[] { arg };
            }
            if (m == null)
            {
                return;
            }
            Guard(() =>
            {
                // Any message that returns an IEnumerator is started as a coroutine, including
                // Awake and Update. Unity runs Start and event messages such as OnCollisionEnter
                // as coroutines, but not Awake or Update.
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine);
                }
            });
        }

        internal static void Wake(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                CallMessage(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c.m_Live && !c.m_Destroyed && c.m_GameObject.IsLive)
            {
                c.m_Live = true;
                CallMessage(c, "OnEnable", null);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.IsLive)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && go.IsLive)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transform.Children())
            {
                Activate(child.gameObject);
            }
        }

        internal static void LiveChanged(GameObject go, bool wasLive)
        {
            bool live = go.IsLive;
            if (!wasLive && live)
            {
                Activate(go);
            }
            else if (wasLive && !live)
            {
                Deactivate(go);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Live)
                {
                    c.m_Live = false;
                    CallMessage(c, "OnDisable", null);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.Children())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Routine = routine, m_Owner = owner, m_Frame = s_Frame };
            Advance(co);
            if (!co.m_Done)
            {
                s_Coroutines.Add(co);
            }
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.m_Routine.MoveNext());
            if (!more)
            {
                co.m_Done = true;
                return;
            }
            object wait = co.m_Routine.Current;
            // Only WaitForSeconds, a nested IEnumerator and a Coroutine are waited on. Any other
            // yielded value resumes at the next Step's RunCoroutines. So WaitForEndOfFrame does
            // not resume later in the same frame as it does in Unity.
            if (wait is WaitForSeconds seconds)
            {
                wait = Time.time + seconds.m_Seconds;
            }
            else if (wait is IEnumerator nested)
            {
                wait = StartCoroutine(co.m_Owner, nested);
            }
            co.m_Wait = wait;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Frame == s_Frame)
                {
                    continue;
                }
                if (!Object.Alive(co.m_Owner) || !co.m_Owner.m_GameObject.IsLive)
                {
                    co.m_Done = true;
                    continue;
                }
                if (co.m_Wait is float until && Time.time < until - 0.0001f)
                {
                    continue;
                }
                if (co.m_Wait is Coroutine inner && !inner.m_Done)
                {
                    continue;
                }
                Advance(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)owner)
                {
                    co.m_Done = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new PendingInvoke { owner = owner, method = method, time = Time.time + time });
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(i => i.owner == (object)owner && i.method == method);
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            s_Invokes.RemoveAll(i => i.owner == (object)owner);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke i in s_Invokes.ToArray())
            {
                if (Time.time < i.time - 0.0001f)
                {
                    continue;
                }
                s_Invokes.Remove(i);
                if (Object.Alive(i.owner))
                {
                    CallMessage(i.owner, i.method, null);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
            {
                if (Time.time >= d.Value - 0.0001f)
                {
                    s_Destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj))
            {
                return;
            }
            if (obj is Transform t)
            {
                obj = t.gameObject;
            }
            if (obj is GameObject go)
            {
                if (go.IsLive)
                {
                    Deactivate(go);
                }
                DestroyTree(go);
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                }
                return;
            }
            if (obj is Component c)
            {
                if (c.m_Live)
                {
                    c.m_Live = false;
                    CallMessage(c, "OnDisable", null);
                }
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.Children())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Awoken && !(c is Transform))
            {
                CallMessage(c, "OnDestroy", null);
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                CancelInvoke(mb);
            }
            c.m_Destroyed = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static Action<string> Output;

        static void Write(string text, string stackTrace, LogType type)
        {
            Logs.Add(text);
            if (type == LogType.Error || type == LogType.Exception)
            {
                Errors.Add(text);
            }
            if (Output != null)
            {
                Output(text);
            }
            // The log callback receives the text with the "Warning: ", "Error: " or "Exception: "
            // prefix added by the methods below. Unity passes the message as logged, and for
            // exceptions passes the type name and message.
            Application.Raise(text, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write(Convert.ToString(message), Environment.StackTrace, LogType.Log);
        }

        public static void Log(object message, Object context)
        {
            // The context object is ignored here. In Unity it links the log entry to that object.
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message, Environment.StackTrace, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message, Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_LogCallback;

        public static string OpenedURL { get; private set; }

        internal static void Reset()
        {
            s_LogCallback = null;
            OpenedURL = null;
        }

        internal static void Raise(string text, string stackTrace, LogType type)
        {
            LogCallback callback = s_LogCallback;
            if (callback != null)
            {
                callback(text, stackTrace, type);
            }
        }

        public static void OpenURL(string url)
        {
            // The URL is only recorded in OpenedURL and nothing is opened. Unity hands the URL to
            // the browser or to the app that handles it.
            OpenedURL = url;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LogCallback = handler;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_Assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                // Apart from registered assets, only a .txt file in a Resources folder beside the
                // running assembly loads as a TextAsset. Unity also loads other text extensions
                // from Resources, such as .json, .xml, .csv and .bytes.
                string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                if (System.IO.File.Exists(file))
                {
                    TextAsset text = new TextAsset(System.IO.File.ReadAllText(file));
                    text.name = System.IO.Path.GetFileName(path);
                    return text;
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> pair in s_Assets)
            {
                if (pair.Key.StartsWith(path + "/") && systemTypeInstance.IsInstanceOfType(pair.Value))
                {
                    keys.Add(pair.Key);
                }
            }
            keys.Sort(string.CompareOrdinal);
            return keys.ConvertAll(k => s_Assets[k]).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded here. Unity frees assets that nothing references any more.
            return new AsyncOperation();
        }
    }
}
