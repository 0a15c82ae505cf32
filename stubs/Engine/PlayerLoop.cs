// Stand-in for the Unity engine's player loop: messages, coroutines, Invoke, destruction and scene loading, one fixed-step frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: the program (or a test) calls Frame, or RunUntil, to run the game.
    /// </summary>
    public static class PlayerLoop
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Runs one frame: game time moves on by one fixed step, then Start, Update, coroutines,
        /// Invoke and pending destruction, then a level load that was asked for.
        /// </summary>
        public static void Frame()
        {
            WWW.WaitForRequests(100);
            Application.LoadPendingLevels();
            Time.Advance();
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    object result = Send(behaviour, "Start");
                    if (result is IEnumerator routine)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }
            // Only Update is sent here; Unity also sends FixedUpdate and LateUpdate, which this
            // stub never calls.
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                Step(coroutine);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (invocation.due > Time.time || !invocations.Contains(invocation))
                {
                    continue;
                }
                if (invocation.repeat < 0f)
                {
                    invocations.Remove(invocation);
                }
                else
                {
                    invocation.due += Math.Max(invocation.repeat, Time.deltaTime);
                }
                if (IsRunning(invocation.target))
                {
                    Send(invocation.target, invocation.method);
                }
            }
            foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            Application.LoadPendingLevels();
        }

        /// <summary>
        /// Runs frames until the condition holds or maxFrames have run; true when it held.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int frame = 0; frame < maxFrames; frame++)
            {
                if (condition())
                {
                    return true;
                }
                Frame();
                if (Application.quitRequested)
                {
                    break;
                }
            }
            return condition();
        }

        /// <summary>
        /// The app goes to the background (true) or comes back (false).
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and forgets all work: a fresh start for a test.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            doomed.Clear();
            Application.ResetLevels();
            Time.Reset();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(o => !o.destroyed).ToArray();
        }

        internal static void Register(GameObject go)
        {
            if (!objects.Contains(go))
            {
                objects.Add(go);
            }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return SceneObjects().SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToArray();
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
            {
                foreach (GameObject descendant in Hierarchy(child.gameObject))
                {
                    yield return descendant;
                }
            }
        }

        internal static void Activated(GameObject go)
        {
            foreach (GameObject each in Hierarchy(go).ToArray())
            {
                if (each.activeInHierarchy)
                {
                    foreach (Component component in each.Components.ToArray())
                    {
                        Awaken(component);
                    }
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (MonoBehaviour behaviour in Hierarchy(go).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToArray())
            {
                StopAllCoroutines(behaviour);
                Disable(behaviour);
            }
        }

        internal static void Awaken(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour.destroyed || !behaviour.gameObject.inScene || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.onEnableCalled && !behaviour.destroyed)
            {
                behaviour.onEnableCalled = true;
                Send(behaviour, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = false;
                Send(behaviour, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            if (behaviour.enabled)
            {
                Awaken(behaviour);
            }
            else
            {
                Disable(behaviour);
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null))
            {
                doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.Components.ToArray())
                {
                    DestroyComponent(component);
                }
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform.parentTransform != null)
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                }
            }
            else if (obj is Component component)
            {
                // A Transform can be marked destroyed here on its own, unlike Unity, which refuses
                // to destroy a Transform component.
                DestroyComponent(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                StopAllCoroutines(behaviour);
                CancelInvoke(behaviour, null);
                Disable(behaviour);
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            component.destroyed = true;
        }

        /// <summary>
        /// Destroys every root object that is not kept across loads.
        /// </summary>
        internal static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keptOnLoad)
                {
                    DestroyNow(go);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.owner == (object)owner))
            {
                coroutine.done = true;
            }
        }

        /// <summary>
        /// Runs a coroutine until it yields something to wait for, or ends.
        /// </summary>
        static void Step(Coroutine coroutine)
        {
            while (!coroutine.done)
            {
                if (coroutine.waiting)
                {
                    if (!coroutine.Ready())
                    {
                        return;
                    }
                    coroutine.waiting = false;
                }
                IEnumerator top = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine.done = true;
                    return;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    if (coroutine.stack.Count == 0)
                    {
                        coroutine.done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.Wait(current);
                if (current == null)
                {
                    return;
                }
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invocations.Any(i => i.target == (object)target && i.method == method);
        }

        /// <summary>
        /// Calls the method of that name, public or not, when the behaviour's class defines one,
        /// as the engine does for its messages.
        /// </summary>
        static object Send(MonoBehaviour behaviour, string name, params object[] args)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), name, args.Length);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                }
                messages[key] = method;
            }
            return method;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal bool waiting;
        object waitingOn;
        float resumeAt;
        int waitFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Wait(object current)
        {
            waitingOn = current;
            waiting = true;
            waitFrame = Time.frameCount;
            if (current is WaitForSeconds seconds)
            {
                resumeAt = Time.time + seconds.seconds;
            }
        }

        internal bool Ready()
        {
            switch (waitingOn)
            {
                case null:
                    return Time.frameCount > waitFrame;
                case WaitForSeconds _:
                    return Time.time >= resumeAt;
                case Coroutine inner:
                    return inner.done;
                case WWW www:
                    return www.isDone;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    // Any other yielded value lets the coroutine go on within the same step,
                    // unlike Unity, which waits one frame for it as it does for null.
                    return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress
        {
            // Progress is only 0 or 1 here, unlike Unity, which reports fractional progress while
            // loading.
            get { return isDone ? 1f : 0f; }
        }
    }
}
