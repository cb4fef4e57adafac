// Stands in for the Unity engine (not on these machines): the loaded scene and its frames, which
// the example drives. The example registers a builder for each scene and reports contacts, as the
// physics engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static string next;

        // The scene's objects are dropped, the scripts' static fields carry over, and the new
        // scene wakes before any input comes.
        public static void Load(string name)
        {
            objects.Clear();
            scene = name;
            next = null;
            builders[name]();
            Wake();
        }

        // The behaviours that became active wake first; then FixedUpdate and Update; then the bodies move.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Wake();
            Call("FixedUpdate", b => b.started, b => { });
            Call("Update", b => b.started, b => { });
            foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
            {
                body.velocity = body.velocity + body.force * Time.deltaTime;
                body.force = Vector3.zero;
                body.position = body.position + body.velocity * Time.deltaTime;
            }
            Input.mousePressed = Input.mouseReleased = false;
            if (next != null)
                Load(next);
        }

        public static void Contact(GameObject gameObject, Collider other)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnCollisionEnter", new Collision(other));
        }

        // Awake, then Start, once before a behaviour's first frame; all the Awakes before the Starts.
        static void Wake()
        {
            Call("Awake", b => !b.awoken, b => b.awoken = true);
            Call("Start", b => b.awoken && !b.started, b => b.started = true);
        }

        static void Call(string message, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark)
        {
            foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.gameObject.activeInHierarchy && due(behaviour))
                {
                    mark(behaviour);
                    Send(behaviour, message);
                }
            }
        }

        // Called by name, even when private.
        static void Send(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
