// Stand-in for the Unity engine's player loop, the part the host program drives: it keeps the
// loaded scene's objects, builds a scene by the builder registered for its name, and runs frames
// (Start, Update, coroutines, LateUpdate, OnGUI, then destruction and a pending level load).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<MonoBehaviour> awakeQueue;
        static string pendingLevel;

        /// <summary>
        /// Forgets every object, scene and setting, as a new start of the program does.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            awakeQueue = null;
            pendingLevel = null;
            frameCount = 0;
            Time.now = 0;
            Time.timeScale = 1;
            Input.fingerDown = false;
            Input.releasedKey = KeyCode.None;
            Input.acceleration = Vector3.zero;
            PlayerPrefs.values = null;
            GUI.drawn.Clear();
            GUI.tapped = null;
            Application.Reset();
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>
        /// A prefab is in no scene: it gets no lifecycle call, is never found, survives scene loads,
        /// and Instantiate turns it into live objects.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.isPrefab = true;
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Runs one frame of the given real seconds; answers whether it loaded a level at its end.
        /// </summary>
        public static bool Frame(float seconds)
        {
            frameCount++;
            Time.realDelta = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            RunStarts();
            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.stopped && !coroutine.owner.destroyed && coroutine.owner.gameObject.activeInHierarchy && coroutine.Ready)
                    coroutine.Advance();
            coroutines.RemoveAll(coroutine => coroutine.stopped || coroutine.owner.destroyed);
            Broadcast("LateUpdate");
            // As in Unity, OnGUI runs once for the input event and once more to repaint; the host
            // sees what the repaint drew.
            for (int pass = 0; pass < 2; pass++)
            {
                GUI.drawn.Clear();
                Broadcast("OnGUI");
            }
            foreach (Object obj in destroyQueue.ToArray())
                DestroyNow(obj);
            destroyQueue.Clear();
            return LoadPendingLevel();
        }

        internal static void RequestLevel(string name)
        {
            if (scenes.ContainsKey(name ?? string.Empty))
                pendingLevel = name;
            else
                Debug.LogError("Level '" + name + "' couldn't be loaded");
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (awakeQueue != null)
                awakeQueue.Add(behaviour);
            else
                Call(behaviour, "Awake");
        }

        internal static void Awaken(GameObject root)
        {
            foreach (Component component in root.components.ToArray())
                if (component is MonoBehaviour)
                    Awaken((MonoBehaviour)component);
            for (int i = 0; i < root.transform.childCount; i++)
                Awaken(root.transform.GetChild(i).gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + "." + name + "/" + parameterCount;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type owner = type; owner != null && found == null; owner = owner.BaseType)
                    foreach (MethodInfo method in owner.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (method.Name == name && method.GetParameters().Length == parameterCount)
                            found = method;
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
                return null;
            }
        }

        static void Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name, 0);
            if (method != null)
                Call(behaviour, method, new object[0]);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (component is MonoBehaviour && ((MonoBehaviour)component).enabled)
                            behaviours.Add((MonoBehaviour)component);
            return behaviours;
        }

        static void RunStarts()
        {
            List<MonoBehaviour> starting;
            do
            {
                starting = Behaviours().FindAll(behaviour => !behaviour.started);
                foreach (MonoBehaviour behaviour in starting)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            } while (starting.Count > 0);
        }

        static void Broadcast(string name)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, name);
        }

        static void DestroyNow(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject == null)
            {
                Component component = (Component)obj;
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                DestroyNow(gameObject.transform.GetChild(i).gameObject);
            objects.Remove(gameObject);
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour)
                    Call((MonoBehaviour)component, "OnDestroy");
            }
        }

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad goes, then the scene's builder runs and each
        /// new behaviour gets Awake in creation order.
        /// </summary>
        static bool LoadPendingLevel()
        {
            if (pendingLevel == null)
                return false;
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.transform.parent == null && !gameObject.persistent)
                    DestroyNow(gameObject);
            Application.loadedLevelName = level;
            awakeQueue = new List<MonoBehaviour>();
            scenes[level]();
            List<MonoBehaviour> waking = awakeQueue;
            awakeQueue = null;
            foreach (MonoBehaviour behaviour in waking)
                if (!behaviour.destroyed)
                    Call(behaviour, "Awake");
            return true;
        }
    }
}
