// A plain stand-in for the Unity engine: the objects, components and messages that the game's scripts use,
// and Engine, which gives the host (play/) what Unity's player and scene files give: levels and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Takes effect at once here, unlike Unity, which delays destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var component = obj as Component;
            if (component != null)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            gameObject.transform.parent = null;
            gameObject.MarkDestroyed();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy((GameObject)original);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.roots.Add(copy);
            return copy;
        }

        // copies an object with its children and its components' field values
        private static GameObject Copy(GameObject original)
        {
            var copy = new GameObject(original.name) { active = original.active };
            foreach (var component in original.components.Skip(1))
            {
                // A shallow copy: fields that point at objects inside the original keep pointing
                // at them, and lists stay shared, whereas Unity points such references at the
                // matching copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public bool active { get; set; } = true;

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // as Unity's serializer does, public List fields start as empty lists
        public T AddComponent<T>() where T : Component
        {
            var type = typeof(T);
            var component = (T)(type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            foreach (var field in type.GetFields())
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // by name, or by a path "parent/child"; active objects of the loaded level only
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            return Engine.Active().FirstOrDefault(gameObject => Matches(gameObject.transform, path));
        }

        private static bool Matches(Transform transform, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, transform = transform.parent)
            {
                if (transform == null || transform.gameObject.name != path[i])
                {
                    return false;
                }
            }
            return true;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Component : Object
    {
        internal bool destroyed;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        internal bool alive { get { return !destroyed && !gameObject.destroyed; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // runs the routine to its first yield; it goes on when what it yielded is due
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Anything but WaitForSeconds waits one frame here, including a nested coroutine,
                // which Unity would wait for.
                var wait = routine.Current as WaitForSeconds;
                Engine.Schedule(this, wait == null ? 0 : wait.seconds, routine, null);
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, null, methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation;

        // an object that leaves its parent without a new one leaves the level
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Engine.roots.Remove(gameObject);
                }
                // localPosition is kept unchanged, unlike Unity's parent setter, which keeps the
                // world position.
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        /// <summary>
        /// Only adds offsets, unlike Unity, which also applies the parent's rotation and scale.
        /// </summary>
        public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    // For the host: the levels in build order, a builder of a level's root objects, and frames.
    public static class Engine
    {
        private class Timer
        {
            public MonoBehaviour owner;
            public double time;
            public int frame;
            public IEnumerator routine;
            public string method;
        }

        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        internal static string nextLevel;
        private static int frameCount;

        public static string[] levels;
        public static Func<string, List<GameObject>> build;
        public static List<GameObject> roots { get; private set; } = new List<GameObject>();
        public static bool quit { get; internal set; }

        // Start once before the first Update, then Update, then the coroutines and invokes that are due;
        // a level asked for is loaded at the end of the frame
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            now += seconds;
            frameCount++;
            var behaviours = Behaviours();
            // Start and Update reach behaviours whose enabled is false too, whereas Unity calls
            // neither on a disabled MonoBehaviour.
            foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started && behaviour.alive))
            {
                behaviour.started = true;
                var routine = Send(behaviour, "Start") as IEnumerator;
                if (routine != null)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            foreach (var behaviour in behaviours.Where(behaviour => behaviour.alive))
            {
                Send(behaviour, "Update");
            }
            foreach (var timer in timers.ToList())
            {
                if (timer.frame > frameCount || timer.time > now + 1e-6)
                {
                    continue;
                }
                timers.Remove(timer);
                if (!timer.owner.alive)
                {
                    continue;
                }
                if (timer.routine != null)
                {
                    timer.owner.StartCoroutine(timer.routine);
                }
                else
                {
                    Send(timer.owner, timer.method);
                }
            }
            if (nextLevel != null)
            {
                string level = nextLevel;
                nextLevel = null;
                timers.Clear();
                roots = build(level);
                Application.loadedLevelName = level;
                foreach (var behaviour in Behaviours())
                {
                    Send(behaviour, "OnLevelWasLoaded", Array.IndexOf(levels, level));
                }
            }
        }

        internal static IEnumerable<GameObject> Active()
        {
            return Active(roots);
        }

        private static IEnumerable<GameObject> Active(IEnumerable<GameObject> gameObjects)
        {
            foreach (var gameObject in gameObjects.Where(gameObject => gameObject.active))
            {
                yield return gameObject;
                foreach (var child in Active(gameObject.transform.Cast<Transform>().Select(child => child.gameObject)))
                {
                    yield return child;
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Schedule(MonoBehaviour owner, float delay, IEnumerator routine, string method)
        {
            timers.Add(new Timer { owner = owner, time = now + delay, frame = frameCount + 1, routine = routine, method = method });
        }

        // a message is found by name, private ones too; a behaviour without it is passed over
        private static object Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = methods[key] = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method == null ? null : method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
