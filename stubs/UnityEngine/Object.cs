// Stand-in for Unity's engine (UnityEngine), not the engine itself: the object model that the game's
// scripts use. Objects live in Engine's world; Engine runs their messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this stub does not overload == and != for Object, so a destroyed object still
    /// compares unequal to null; only the bool conversion treats it as gone.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// False for null and for a destroyed object, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, false);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Destroy(obj, true);
        }

        /// <summary>
        /// Keeps the object's root through level loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform root = go.transform;
            while (root.parent != null)
            {
                root = root.parent;
            }
            root.gameObject.kept = true;
        }

        /// <summary>
        /// A copy of a GameObject, with its components and children, named "...(Clone)".
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Unity can also clone from a component and returns the copy's matching component, but
            // both Instantiate overloads in this stub cast the original to GameObject, so passing
            // a component throws InvalidCastException.
            GameObject copy = Engine.Clone((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            Engine.Awake(copy);
            return copy;
        }

        /// <summary>
        /// The copy is placed before its behaviours wake.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake(copy);
            return copy;
        }

        /// <summary>
        /// The first component of that type on an active object, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                Component found = go.GetComponent(type);
                if (found != null && go.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

        public Renderer renderer { get { return gameObject.renderer; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        internal Component CopyTo(GameObject go)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = go;
            MonoBehaviour behaviour = copy as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.awoken = false;
                behaviour.started = false;
            }
            go.components.Add(copy);
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            // Setting enabled here only stores the flag; Unity also runs OnEnable or OnDisable on
            // the behaviour when the value changes on an active object.
            set { _enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield now; Engine resumes it on later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Calls the named method after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>
        /// An asset (a prefab that Resources.Load answers) is outside the world.
        /// </summary>
        internal GameObject(string name, bool inWorld)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inWorld)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get; private set; }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating an object wakes the behaviours of it and its children that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
            Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components the type requires first; a behaviour wakes at once on an active
        /// object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Awake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)c);
                }
            }
            // Children are searched here whether they are active or not, unlike Unity's
            // GetComponentsInChildren without includeInactive, which skips inactive children.
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the named method, public or private, on each of the object's behaviours.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour != null && Engine.Send(behaviour, methodName, value))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// The first active object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localScale = new Vector3(1, 1, 1);
        private Quaternion _localRotation = Quaternion.identity;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        /// <summary>
        /// Changing the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (_parent != null)
                {
                    _parent.children.Add(this);
                }
                // Only world position and rotation are kept here; Unity's parent setter also
                // adjusts localScale to keep the world scale, while this stub leaves localScale
                // unchanged.
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get { return _parent != null ? _parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return _parent != null ? _parent.rotation * _localRotation : _localRotation; }
            set { _localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * _localScale.x, point.y * _localScale.y, point.z * _localScale.z);
            Vector3 local = localPosition + _localRotation * scaled;
            return _parent != null ? _parent.TransformPoint(local) : local;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = _parent != null ? _parent.InverseTransformPoint(point) : point;
            Vector3 scaled = Quaternion.Inverse(_localRotation) * (local - localPosition);
            return new Vector3(scaled.x / _localScale.x, scaled.y / _localScale.y, scaled.z / _localScale.z);
        }
    }
}
