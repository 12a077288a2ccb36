// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): plain and synchronous; StandIn.Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives just the name, unlike Unity, which adds the type in parentheses after the name (a
        /// cube's GameObject prints as "Cube (UnityEngine.GameObject)").
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0) { Host.Destroy(obj, t); }
        public static Object Instantiate(Object original) { return Host.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original); }
        public static T FindObjectOfType<T>() where T : Object { return Host.FindAll<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindAll<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        public int layer;
        public string tag = "Untagged";

        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, false, components) { }

        internal GameObject(string name, bool asset, params Type[] components)
        {
            this.name = name;
            isAsset = asset;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            if (!asset) Host.objects.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != was) Host.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // RequireComponent adds the components a script needs first, as the editor would.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.required) == null)
                {
                    if (r.required == typeof(RectTransform)) Host.MakeRectTransform(this);
                    else AddComponent(r.required);
                }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Host.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public bool CompareTag(string value) { return tag == value; }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public bool CompareTag(string value) { return gameObject.tag == value; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // World position is the parent's world position plus localPosition, and setting it
            // subtracts the same way. This ignores the parent's rotation and scale, unlike Unity,
            // which applies both. So reparenting keeps the world position but not the world
            // rotation or scale.
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy != was) Host.ActivationChanged(gameObject, !was);
        }

        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (!value && this is Collider) Host.DropContacts(c => c == this);
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy) Host.SetLive(mb, value);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            Coroutine c = new Coroutine(routine, this);
            routines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines) c.stopped = true;
            routines.Clear();
        }

        public void Invoke(string methodName, float time) { Host.Schedule(this, methodName, time); }
    }

    /// <summary>
    /// A running coroutine: it resumes once the instruction it yielded lets it, never in the frame
    /// in which it yielded.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal bool stopped;
        private object waitingFor;
        private int yieldFrame;
        private double resumeTime;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner) { this.routine = routine; this.owner = owner; }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= yieldFrame) return false;
                CustomYieldInstruction custom = waitingFor as CustomYieldInstruction;
                if (custom != null) return !custom.keepWaiting;
                // Any other yielded value, including a Coroutine or a nested IEnumerator, lets the
                // routine resume on the next frame. Unity instead waits for a yielded coroutine or
                // enumerator to finish.
                return !(waitingFor is WaitForSeconds) || Time.timeValue >= resumeTime;
            }
        }

        internal void Step()
        {
            if (stopped) return;
            if (!routine.MoveNext())
            {
                stopped = true;
                owner.routines.Remove(this);
                return;
            }
            waitingFor = routine.Current;
            yieldFrame = Time.frameCount;
            WaitForSeconds wait = waitingFor as WaitForSeconds;
            if (wait != null) resumeTime = Time.timeValue + wait.seconds;
        }
    }
}
