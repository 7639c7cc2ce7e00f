// Stand-in for the Unity engine's player loop and scene loading. Engine is not a Unity member: it
// is what the start program drives, one frame at a time. Contacts are found between boxes; there
// is no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Stubs
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static KeyCode? pressed;
        static bool building;

        // The objects of the loaded scene.
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string Scene;
        // Cleared by Application.Quit.
        public static bool Running = true;

        public static void Register(string scene, Action build)
        {
            builders[scene] = build;
        }

        // Holds the key down for the next frame.
        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        public static void Focus(bool focus)
        {
            foreach (var behaviour in Behaviours())
            {
                behaviour.Send("OnApplicationFocus", focus);
            }
        }

        internal static void Load(string scene)
        {
            foreach (var o in Objects)
            {
                foreach (var behaviour in o.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    // Only OnDestroy is sent, and only to behaviours that woke; Unity also sends
                    // OnDisable to enabled behaviours first.
                    behaviour.Send("OnDestroy");
                }
                o.destroyed = true;
            }
            Objects.Clear();
            routines.Clear();
            touching.Clear();
            Scene = scene;
            building = true;
            builders[scene]();
            building = false;
            foreach (var o in Objects.Where(o => o.transform.parent == null && o.active).ToList())
            {
                Enable(o);
            }
        }

        // Awake once, then OnEnable, for the behaviours an object's activation wakes.
        internal static void Enable(GameObject o)
        {
            if (building)
            {
                return;
            }
            foreach (var behaviour in o.components.OfType<MonoBehaviour>())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
                behaviour.Send("OnEnable");
            }
            foreach (var child in o.transform.children.Where(c => c.gameObject.active).ToList())
            {
                Enable(child.gameObject);
            }
        }

        public static void Step(float seconds)
        {
            Input.down = pressed;
            pressed = null;
            Time.deltaTime = seconds * Time.timeScale;
            var behaviours = Behaviours();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            Contacts();
            Call(behaviours, "Update");
            Resume(seconds, false);
            Call(behaviours, "LateUpdate");
            Resume(seconds, true);
            Input.down = null;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.Send(message);
            }
        }

        // Reports each pair of boxes that began to overlap since the last frame.
        static void Contacts()
        {
            var boxes = Objects.SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !Overlap(a, b))
                    {
                        continue;
                    }
                    if (now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 s = a.size + b.size;
            return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
        }

        static void Touch(BoxCollider self, BoxCollider other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                // Any overlapping pair is reported whether or not either object has a Rigidbody,
                // while Unity sends these messages only when one side has a Rigidbody.
                if (self.isTrigger || other.isTrigger)
                {
                    behaviour.Send("OnTriggerEnter", other);
                }
                else
                {
                    behaviour.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject });
                }
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (Guard(routine.MoveNext) is true)
            {
                routines.Add((owner, routine));
            }
        }

        // WaitForEndOfFrame resumes after LateUpdate; every other wait is checked after Update.
        static void Resume(float seconds, bool endOfFrame)
        {
            foreach (var entry in routines.ToList())
            {
                var wait = entry.routine.Current;
                if (!entry.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(entry);
                }
                else if (wait is WaitForEndOfFrame == endOfFrame
                    && (wait is not YieldInstruction instruction || instruction.Done(Time.deltaTime, seconds))
                    && Guard(entry.routine.MoveNext) is not true)
                {
                    routines.Remove(entry);
                }
            }
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        internal static object Guard(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
                return null;
            }
        }

        static object Guard(Func<bool> call)
        {
            return Guard(() => (object)call());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys the loaded scene's objects (statics stay) and lays out the named one.
        public static void LoadScene(string sceneName)
        {
            // Loads at once: the old objects are destroyed and the new scene's Awake and OnEnable
            // run before this returns, whereas Unity completes LoadScene in the next frame.
            Stubs.Engine.Load(sceneName);
        }
    }
}
