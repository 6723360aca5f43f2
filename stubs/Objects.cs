// Stand-in for the Unity engine's object model: GameObject (name, tag, activation, Find, GetComponent, SendMessage),
// Component, Transform (children keep their world position and move with their parent) and MonoBehaviour with its
// messages, coroutines and invokes. Engine.cs runs the frames that call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString() => name;

        /// <summary>The components of type T on active objects of the scene, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : class =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!Engine.building && was != activeInHierarchy)
                Activated(!was);
        }

        /// <summary>Awake (the first time) and OnEnable on activation; coroutines stop on deactivation.</summary>
        internal void Activated(bool on)
        {
            // Deactivation only drops coroutines: no OnDisable is sent, unlike Unity, which calls
            // OnDisable on each script.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (on) b.Enable(); else b.StopAllCoroutines();
            foreach (var child in transform.children.ToList())
                if (child.gameObject.active) child.gameObject.Activated(on);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is called when a component is added, unlike Unity, which calls
            // them at once on an active object; in this stub they come only from Activated.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SendMessage(string methodName, object value = null)
        {
            if (!Message(methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal bool Message(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= b.Call(methodName, value);
            return received;
        }

        /// <summary>Copies this object, its children and their components, as Instantiate does.</summary>
        internal GameObject Clone()
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(this, map);
            // References inside the copied hierarchy point at the copies.
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy))
                            f.SetValue(c, copy);
            return clone;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = c.Copy();
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Vector3 world;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Rotation is kept per object and never passed to children, unlike Unity, where children
        /// turn with their parent; only position follows the parent.
        /// </summary>
        public Quaternion rotation;

        public Vector3 position
        {
            get => world;
            set
            {
                var moved = value - world;
                world = value;
                foreach (var child in children) child.position += moved;
            }
        }

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// relativeTo is ignored and the move is always along world axes, unlike Unity, where
        /// Space.Self turns it by the object's rotation.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        class Routine { public IEnumerator body; public string name; public double wake; public int frame; }
        class Repeat { public string method; public double next; public float rate; }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        bool awake;
        bool started;
        List<Routine> routines = new List<Routine>();
        List<Repeat> repeats = new List<Repeat>();

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awake = copy.started = false;
            copy.routines = new List<Routine>();
            copy.repeats = new List<Repeat>();
            return copy;
        }

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        /// <summary>Start runs before the first FixedUpdate or Update of this script.</summary>
        internal void Tick(string message)
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            if (message != null) Call(message);
        }

        MethodInfo Method(string name)
        {
            var key = (GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        internal bool Call(string method, object value = null)
        {
            var m = Method(method);
            if (m == null) return false;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Nothing is returned, unlike Unity, whose StartCoroutine returns a Coroutine that can be
        /// yielded on or passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(string methodName) =>
            Begin((IEnumerator)Method(methodName).Invoke(this, null), methodName);

        public void StartCoroutine(IEnumerator routine) => Begin(routine, null);

        void Begin(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return;
            }
            var r = new Routine { body = routine, name = name };
            routines.Add(r);
            Advance(r);
        }

        /// <summary>Stops the first coroutine started by this name, as Unity does; one started from an IEnumerator has none.</summary>
        public void StopCoroutine(string methodName) => routines.Remove(routines.Find(r => r.name == methodName));

        public void StopAllCoroutines() => routines.Clear();

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            repeats.Add(new Repeat { method = methodName, next = Engine.Now + time, rate = repeatRate });

        void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = Engine.frame;
            r.wake = r.body.Current is WaitForSeconds w ? Engine.Now + w.seconds : 0;
        }

        /// <summary>Resumes the coroutines whose wait is over and calls the invokes that are due.</summary>
        internal void Resume()
        {
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < Engine.frame && Engine.Now + 1e-6 >= r.wake)
                    Advance(r);
            foreach (var r in repeats.ToList())
                if (Engine.Now + 1e-6 >= r.next)
                {
                    r.next += r.rate;
                    Call(r.method);
                }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The argument is dropped, unlike Unity's attributes, which keep theirs in fields for the
        /// Inspector; the same holds for the two attributes below.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
