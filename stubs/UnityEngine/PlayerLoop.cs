// Stand-in for the game engine's frame loop, which the engine runs itself and a program of the
// engine never calls: the start and the tests call Frame() to run one frame. It calls the
// MonoBehaviour messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy),
// steps coroutines, advances Time and destroys what Destroy scheduled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

        internal static float LevelLoadTime;

        internal static IEnumerable<GameObject> GameObjects
        {
            get { return gameObjects.Where(go => !go.destroyed).ToList(); }
        }

        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, then destruction.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledTime += Time.unscaledDeltaTime;
            Time.time += Time.deltaTime;

            foreach (var behaviour in liveBehaviours())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled && !behaviour.destroyed)
                    callStart(behaviour);
            }
            // A frame here never sends FixedUpdate, unlike the engine, which also calls
            // FixedUpdate on its fixed time step.
            foreach (var behaviour in liveBehaviours())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled && !behaviour.destroyed)
                    Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.finished && coroutine.steppedFrame < Time.frameCount)
                    coroutine.Step();
            }
            coroutines.RemoveAll(c => c.finished);
            foreach (var behaviour in liveBehaviours())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled && !behaviour.destroyed)
                    Send(behaviour, "LateUpdate");
            }
            foreach (var pending in pendingDestroy.ToList())
            {
                if (pending.Value <= Time.time)
                {
                    pendingDestroy.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
        }

        /// <summary>Runs frames until the condition holds or the frames run out; tells which.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Frame();
            }
            return condition();
        }

        /// <summary>Destroys every object and forgets every coroutine, as a new run of the program.</summary>
        public static void Reset()
        {
            // Objects made while others are torn down (in OnDestroy) go too.
            while (gameObjects.Any(go => go.transform.parent == null))
                foreach (var go in gameObjects.ToList())
                    if (go.transform.parent == null)
                        DestroyNow(go);
            gameObjects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            SceneManagement.SceneManager.ClearHandlers();
        }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad, as a scene load does.</summary>
        public static void UnloadScene()
        {
            foreach (var go in gameObjects.ToList())
                if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed)
                    DestroyNow(go);
            LevelLoadTime = Time.time;
        }

        internal static void Register(GameObject go)
        {
            gameObjects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            gameObjects.Remove(go);
        }

        private static List<MonoBehaviour> liveBehaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (var go in gameObjects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                found.AddRange(go.components.OfType<MonoBehaviour>());
            }
            return found;
        }

        internal static void ComponentAdded(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && component.gameObject.activeInHierarchy)
                wake(behaviour);
        }

        private static void wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var component in go.components.ToList())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour == null || behaviour.destroyed)
                    continue;
                if (nowActive)
                {
                    wake(behaviour);
                }
                else
                {
                    StopCoroutines(behaviour, null);
                    if (behaviour.awoken && behaviour.enabled)
                        Send(behaviour, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, nowActive);
            }
        }

        internal static void EnabledChanged(MonoBehaviour behaviour, bool enabled)
        {
            if (!behaviour.gameObject.activeInHierarchy)
                return;
            if (!behaviour.awoken)
                wake(behaviour);
            else
                Send(behaviour, enabled ? "OnEnable" : "OnDisable");
        }

        private static void callStart(MonoBehaviour behaviour)
        {
            behaviour.started = true;
            var routine = Send(behaviour, "Start") as IEnumerator;
            if (routine != null)
                behaviour.StartCoroutine(routine);
        }

        internal static void Start(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            coroutine.Step();
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var coroutine in coroutines)
            {
                if (coroutine.owner == owner && (routine == null || coroutine.routine == routine))
                    coroutine.Stop();
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList())
                    DestroyNow(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                // As the engine does: every component is disabled before any is destroyed, so an
                // OnDisable still finds its siblings.
                var components = go.components.ToList();
                if (wasActive)
                    foreach (var component in components)
                        disable(component);
                foreach (var component in components)
                    destroyComponent(component, false);
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                gameObjects.Remove(go);
                return;
            }
            var comp = obj as Component;
            if (comp != null)
            {
                destroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        private static void disable(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.awoken && behaviour.enabled)
                Send(behaviour, "OnDisable");
        }

        private static void destroyComponent(Component component, bool wasActive)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                StopCoroutines(behaviour, null);
                if (wasActive)
                    disable(component);
                if (behaviour.awoken)
                    Send(behaviour, "OnDestroy");
            }
            component.destroyed = true;
        }

        /// <summary>Calls a message method without arguments, if the component's class has one.</summary>
        public static object Send(Component target, string message)
        {
            var key = Tuple.Create(target.GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var type = target.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
