// Stand-in for the engine's player loop: the host's side, not engine API. The example and the tests
// step frames, press keys, set axes and clear the scene through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const int FramesPerSecond = 50;
        internal static int frame;
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>
        /// Every object destroyed, input released and time back to 0.
        /// </summary>
        public static void Clear()
        {
            foreach (var gameObject in GameObject.scene.ToList())
            {
                Remove(gameObject);
            }
            destroyQueue.Clear();
            touching.Clear();
            Input.keysDown.Clear();
            Input.axes.Clear();
            frame = 0;
        }

        /// <summary>
        /// Frames for that long, at least one.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond)); i > 0; i--)
            {
                Step();
            }
        }

        public static void Step()
        {
            List<MonoBehaviour> fresh;
            // Awake, OnEnable and Start all run here in the same step for new behaviours,
            // including ones created by those calls, whereas Unity runs Awake as soon as an object
            // is created.
            while ((fresh = Behaviours(null).Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (var behaviour in fresh)
                {
                    behaviour.started = true;
                    Call(behaviour, "Awake");
                    Call(behaviour, "OnEnable");
                }
                foreach (var behaviour in fresh)
                {
                    Call(behaviour, "Start");
                }
            }
            // FixedUpdate runs exactly once per step here, unlike Unity, where the fixed timestep
            // can run it zero or several times in one frame.
            Send("FixedUpdate");
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>().Where(a => a.enabled))
            {
                agent.Move();
            }
            Triggers();
            Send("Update");
            Send("LateUpdate");
            foreach (var obj in destroyQueue.ToList())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            Input.keysDown.Clear();
            frame++;
        }

        /// <summary>
        /// OnTriggerEnter and OnTriggerExit go to both objects when two boxes, one a trigger, start or
        /// stop overlapping.
        /// </summary>
        static void Triggers()
        {
            var colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // Here any overlapping pair with a trigger gets messages, while Unity also
                    // needs a Rigidbody on one of the two.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Notify(a, b, "OnTriggerEnter");
            }
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1 && p.Item2))
            {
                Notify(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static void Notify(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().Where(x => x.started && x.isActiveAndEnabled).ToList())
                {
                    Call(behaviour, message, other);
                }
            }
        }

        static void Send(string message)
        {
            foreach (var behaviour in Behaviours(null).Where(b => b.started))
            {
                if (behaviour.isActiveAndEnabled && !destroyQueue.Contains(behaviour.gameObject))
                {
                    Call(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Active, enabled behaviours under root, or in the whole scene.
        /// </summary>
        internal static List<MonoBehaviour> Behaviours(GameObject root) => GameObject.scene
            .Where(g => g.activeInHierarchy && (root == null || Under(g.transform, root.transform)))
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static bool Under(Transform t, Transform root) => t == root || (t.parent != null && Under(t.parent, root));

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToList())
                {
                    Remove(child.gameObject);
                }
                gameObject.transform.SetParent(null);
                gameObject.components.ForEach(c => c.destroyed = true);
                GameObject.scene.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }
}
