// Stand-in for Unity's engine (UnityEngine), not the engine itself: the player loop that the host
// drives. The host builds a level's objects, calls Step for each frame and Clear for a new run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        private class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<Call> _invokes = new List<Call>();
        private static readonly List<Object> _destroys = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        private static double _time;
        private static float _fixedTime;
        internal static string pendingLevel;

        /// <summary>
        /// The levels of the build, in order, so that Application.LoadLevel(int) finds them.
        /// </summary>
        public static readonly List<string> Levels = new List<string>();

        /// <summary>
        /// Raised by Clear, so that the other stand-ins start a new run too.
        /// </summary>
        public static event Action Cleared;

        /// <summary>
        /// Runs frames as Unity's player loop does: Start, FixedUpdate on scaled time, Update,
        /// coroutines, Invoke timers, LateUpdate, end-of-frame coroutines, destroys, a level load.
        /// </summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; ++i)
            {
                Time.frameCount++;
                // A frame lasts one physics step of scaled time.
                Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
                _time += Time.deltaTime;
                Time.time = (float)_time;

                foreach (MonoBehaviour b in Live(false))
                {
                    if (!b.started && !b.destroyed)
                    {
                        b.started = true;
                        Send(b, "Start", null);
                    }
                }
                _fixedTime += Time.deltaTime;
                // Frames here last a fixed time. With timeScale 1 this runs FixedUpdate once per
                // frame, at 0.5 on every second frame and at 2 twice a frame. The 0.0001 slack
                // keeps float sums of fixedDeltaTime from missing a step.
                while (_fixedTime >= Time.fixedDeltaTime - 0.0001f)
                {
                    _fixedTime -= Time.fixedDeltaTime;
                    SendAll("FixedUpdate");
                }
                SendAll("Update");
                Resume(false);
                foreach (Call call in _invokes.ToArray())
                {
                    if (!call.owner)
                    {
                        _invokes.Remove(call);
                    }
                    else if (_time >= call.at)
                    {
                        _invokes.Remove(call);
                        Send(call.owner, call.method, null);
                    }
                }
                SendAll("LateUpdate");
                Resume(true);
                Input.EndFrame();

                // An OnDestroy may destroy more, which goes in the same frame.
                while (_destroys.Count > 0)
                {
                    Object obj = _destroys[0];
                    _destroys.RemoveAt(0);
                    DestroyNow(obj);
                }
                if (pendingLevel != null)
                {
                    string level = pendingLevel;
                    pendingLevel = null;
                    foreach (GameObject go in objects.ToArray())
                    {
                        if (go.transform.parent == null && !go.kept)
                        {
                            DestroyNow(go);
                        }
                    }
                    // Unlike Unity, the loaded level's objects are not created here: the old roots
                    // are gone and only the name changes.
                    Application.loadedLevelName = level;
                }
            }
        }

        /// <summary>
        /// Clears the world for a new run: every object, time, input and the loaded level.
        /// </summary>
        public static void Clear()
        {
            // Objects are only marked destroyed and no OnDestroy is sent, while Unity sends it
            // when a scene is torn down.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            _routines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            _time = 0;
            _fixedTime = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Clear();
            pendingLevel = null;
            Application.loadedLevelName = "";
            if (Cleared != null)
            {
                Cleared();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
            // The returned Coroutine is not linked to the routine, unlike Unity's handle, which
            // identifies the coroutine it started.
            return new Coroutine();
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add(new Call { owner = owner, method = method, at = _time + time });
        }

        /// <summary>
        /// Wakes every behaviour of the object and its children that is active and not yet awake.
        /// </summary>
        internal static void Awake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Send(b, "Awake", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awake(child.gameObject);
            }
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (now)
            {
                DestroyNow(obj);
            }
            else if (!_destroys.Contains(obj))
            {
                _destroys.Add(obj);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c != original.transform)
                {
                    c.CopyTo(copy);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform);
            }
            if (!original.activeSelf)
            {
                copy.SetActive(false);
            }
            return copy;
        }

        /// <summary>
        /// Calls the named method, public or private, declared by the behaviour's class or the
        /// nearest base that has it, as Unity calls messages. False when there is none.
        /// </summary>
        internal static bool Send(MonoBehaviour b, string message, object value)
        {
            int count = value == null ? 0 : 1;
            string key = b.GetType().FullName + "." + message + "/" + count;
            MethodInfo method;
            if (!_messages.TryGetValue(key, out method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length == count)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                _messages[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            // An exception from a message escapes through Step and ends the frame there, while
            // Unity logs it and goes on with the other scripts.
            method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new object[] { value }, null);
            return true;
        }

        private static List<MonoBehaviour> Live(bool startedOnly)
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.enabled && b.awoken && (b.started || !startedOnly))
                    {
                        live.Add(b);
                    }
                }
            }
            return live;
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Live(true))
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, message, null);
                }
            }
        }

        /// <summary>
        /// Resumes the routines whose wait is over: at the end of the frame those waiting for it,
        /// otherwise those that yielded null or WaitForSeconds on an earlier frame.
        /// </summary>
        private static void Resume(bool endOfFrame)
        {
            foreach (Routine r in _routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    _routines.Remove(r);
                }
                else if (endOfFrame == (r.body.Current is WaitForEndOfFrame) && (endOfFrame || (r.frame < Time.frameCount && _time >= r.resumeAt)))
                {
                    _routines.Remove(r);
                    Advance(r);
                }
            }
        }

        private static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                return;
            }
            r.frame = Time.frameCount;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // Only WaitForSeconds and WaitForEndOfFrame are waits here. Any other yielded value, a
            // Coroutine included, resumes on the next frame, while Unity waits for a yielded
            // Coroutine to finish.
            r.resumeAt = wait == null ? 0 : _time + wait.seconds;
            _routines.Add(r);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Forget(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                Forget(c);
            }
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        private static void Forget(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            c.destroyed = true;
            if (b != null && b.awoken)
            {
                Send(b, "OnDestroy", null);
            }
        }
    }
}
