// Stand-in for the Unity engine's player loop: what the engine does between the scripts' messages.
// The host (the example, the tests) builds the scene in code and calls Frame as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly List<(Object target, double due)> pendingDestroys = new List<(Object, double)>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs one frame: Start, Update, coroutines, trigger contacts, LateUpdate, Invoke, delayed Destroy.</summary>
        public static void Frame(float unscaledDelta)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = unscaledDelta;
            Time.deltaTime = unscaledDelta * Time.timeScale;
            Time.unscaledTimeValue += unscaledDelta;
            Time.timeValue += Time.deltaTime;

            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            ForEachLive("Update");
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine c in mb.routines.ToList())
                    if (!c.stopped && mb.gameObject.activeInHierarchy && c.Ready) c.Step();
            // Unlike Unity, which sends trigger messages from its fixed-timestep physics step
            // before Update, contacts here are checked once per frame, after Update and the
            // coroutines.
            TriggerContacts();
            ForEachLive("LateUpdate");
            foreach (var call in invokes.Where(i => i.due <= Time.timeValue).ToList())
            {
                invokes.Remove(call);
                if (call.target) Send(call.target, call.method);
            }
            foreach (var d in pendingDestroys.Where(d => d.due <= Time.timeValue).ToList())
            {
                pendingDestroys.Remove(d);
                Destroy(d.target);
            }
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given unscaled length until the seconds have passed.</summary>
        public static void Run(float seconds, float unscaledDelta = 0.1f)
        {
            int frames = (int)Math.Round(seconds / unscaledDelta);
            for (int i = 0; i < frames; i++) Frame(unscaledDelta);
        }

        /// <summary>
        /// What a scene file holds: a new object with the component, its fields set by setup before it
        /// wakes, then active (unless told otherwise) under the given parent.
        /// </summary>
        public static T Create<T>(string name, Action<T> setup = null, Transform parent = null, bool active = true) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            T component = go.AddComponent<T>();
            if (setup != null) setup(component);
            go.SetActive(active);
            return component;
        }

        /// <summary>Empties the scene and the engine's and stand-ins' state: a clean start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Destroy(go);
            objects.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            contacts.Clear();
            Time.Reset();
            Input.Reset();
            Screen.SetResolution(1920, 1080, true);
            PlayerPrefs.DeleteAll();
            SceneManager.requested = null;
            Application.openedURLs.Clear();
            Social.shown.Clear();
            AndroidJavaObject.statics.Clear();
            EventSystem.current = null;
            Advertisement.SetReadyForTest(false);
            UniRate.Instance.ratedThisVersion = false;
            UniRate.Instance.rateRequests = 0;
            LocalNotification.scheduled.Clear();
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
        }

        private static void ForEachLive(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.live && mb.started && !mb.destroyed) Send(mb, message);
        }

        internal static IEnumerable<T> FindAll<T>()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        /// <summary>Calls a message by name, public or private, also one declared in a base class.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            // Exceptions reach the caller unwrapped and stop the rest of the frame, unlike Unity,
            // which logs an exception thrown by a message and goes on to the next script.
            if (method != null) method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Awake once, then OnEnable if enabled: what a component gets when it becomes active.</summary>
        internal static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.live && c.gameObject.activeInHierarchy) SetLive(mb, true);
        }

        internal static void SetLive(MonoBehaviour mb, bool live)
        {
            if (mb.live == live) return;
            mb.live = live;
            if (!live) mb.StopAllCoroutines();
            Send(mb, live ? "OnEnable" : "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (!active) DropContacts(c => c.gameObject == go);
            foreach (Component c in go.components.ToList())
            {
                if (active) Activate(c);
                else if (c is MonoBehaviour mb) SetLive(mb, false);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && go.activeInHierarchy == active) ActivationChanged(child.gameObject, active);
        }

        internal static void MakeRectTransform(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rect = new RectTransform { gameObject = go, localPosition = old.localPosition };
            rect.parentValue = old.parentValue;
            if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rect;
            foreach (Transform child in old.children) { child.parentValue = rect; rect.children.Add(child); }
            go.components[go.components.IndexOf(old)] = rect;
            go.transform = rect;
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.timeValue + delay));
        }

        internal static void Destroy(Object obj, float delay)
        {
            // Unlike Unity, where Destroy always waits until the end of the current frame, a delay
            // of zero or less destroys at once. OnDisable and OnDestroy then run inside the
            // caller's own call.
            if (delay > 0) pendingDestroys.Add((obj, Time.timeValue + delay));
            else Destroy(obj);
        }

        private static void Destroy(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour mb)
                {
                    SetLive(mb, false);
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy)
            {
                go.activeSelfValue = false;
                ActivationChanged(go, false);
            }
            DestroyTree(go);
            if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                if (mb.awoken) Send(mb, "OnDestroy");
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Instantiate: copies the hierarchy with the fields Unity would serialize (public or
        /// [SerializeField], not [NonSerialized]); references into the copied hierarchy point at the copy.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is GameObject from) ((GameObject)pair.Value).activeSelfValue = from.activeSelfValue;
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.activeSelfValue = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object value = f.GetValue(from);
                    // Values are copied as references. Unity gives the copy its own lists and
                    // serializable class instances, but here a List or plain class field is shared
                    // by the original and the copy. Only Object[] arrays, not lists, have their
                    // entries pointed at the copied hierarchy.
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Object[] array)
                    {
                        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                            copy.SetValue(array[i] != null && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
        }

        /// <summary>OnTriggerEnter on both sides when two enabled colliders' boxes begin to overlap.</summary>
        private static void TriggerContacts()
        {
            // Unlike Unity, no Rigidbody or trigger flag is checked: any two enabled colliders on
            // different objects whose boxes overlap count. Only OnTriggerEnter is sent, never
            // OnTriggerStay or OnTriggerExit.
            List<Collider> colliders = FindAll<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Touch(pair.Item1, pair.Item2);
                Touch(pair.Item2, pair.Item1);
            }
            contacts = now;
        }

        /// <summary>A collider that is turned off or goes inactive leaves its contacts, so it touches again when it is back.</summary>
        internal static void DropContacts(Func<Collider, bool> gone)
        {
            contacts.RemoveWhere(p => gone(p.Item1) || gone(p.Item2));
        }

        private static void Touch(Collider self, Collider other)
        {
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "OnTriggerEnter", other);
        }
    }
}
