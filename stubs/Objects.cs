// Stand-in for the Unity engine's object model: objects, game objects, components, transforms,
// behaviours and the waits a coroutine yields. Stubs.Engine runs them; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        // Set by a scene load, as Unity destroys the old scene's objects.
        internal bool destroyed;

        /// <summary>
        /// Only this conversion treats a destroyed object as missing; == null stays a plain
        /// reference test here, while Unity's == also reports destroyed objects as null.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        // Copies the object with its children and components. References to parts of the original
        // are pointed at the copy's own parts.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = Copy(original, map);
            foreach (var part in map.Values.OfType<Component>())
            {
                for (var type = part.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(part) is object value && map.TryGetValue(value, out var own))
                        {
                            field.SetValue(part, own);
                        }
                    }
                }
            }
            // No Awake or OnEnable runs on the copy, unlike Unity, which wakes an active copy
            // inside Instantiate; here its behaviours wake only when SetActive turns it on from
            // inactive.
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.local = original.transform.local;
            copy.transform.rotation = original.transform.rotation;
            foreach (var part in original.components.Where(c => c is not Transform))
            {
                var own = (Component)part.MemberwiseClone();
                own.gameObject = copy;
                if (own is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(own);
                map[part] = own;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = Copy(child.gameObject, map);
                childCopy.transform.Attach(copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Sends no Awake or OnEnable, unlike Unity on an active object; a behaviour added
            // after the load wakes only when its object is next activated.
            var part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        // The offset from the parent, so a child moves with its parent.
        internal Vector3 local;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        public Vector3 position
        {
            get { return up == null ? local : up.position + local; }
            set { local = up == null ? value : value - up.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return up; }
            set
            {
                var world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform parent)
        {
            up?.children.Remove(this);
            up = parent;
            up?.children.Add(this);
        }

        public void Translate(float x, float y, float z)
        {
            // Adds to the offset from the parent and ignores rotation; Unity's Translate moves
            // along the object's own rotated axes by default.
            local += new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            Send(methodName);
        }

        // Calls a message the script declares, whatever its access. One that returns an
        // IEnumerator runs as a coroutine.
        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && Engine.Guard(() => method.Invoke(this, args)) is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
        }
    }

    public class YieldInstruction
    {
        internal virtual bool Done(float gameTime, float realTime)
        {
            return true;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Counts game time, so it holds while Time.timeScale is 0.
    public class WaitForSeconds : YieldInstruction
    {
        float left;

        public WaitForSeconds(float seconds)
        {
            left = seconds;
        }

        internal override bool Done(float gameTime, float realTime)
        {
            return (left -= Elapsed(gameTime, realTime)) <= 0;
        }

        internal virtual float Elapsed(float gameTime, float realTime)
        {
            return gameTime;
        }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds)
        {
        }

        internal override float Elapsed(float gameTime, float realTime)
        {
            return realTime;
        }
    }

    public class WaitUntil : YieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        internal override bool Done(float gameTime, float realTime)
        {
            return predicate();
        }
    }
}
