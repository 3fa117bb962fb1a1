// Stand-in for the Unity engine (UnityEngine): objects, components, messages and the frame loop,
// with only the members that the project calls. Engine is the host's side: one Frame() a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies a GameObject with its components' public fields and its children, then wakes the copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be copied here, while Unity's Instantiate takes any Object. The
            // clone's components get the original's public field values as they are, whereas Unity
            // also copies serialized private fields and points references inside the copied
            // hierarchy at the copies.
            GameObject copy = Clone((GameObject)original);
            copy.name = original.name + "(Clone)";
            Engine.Wake(copy);
            return copy;
        }

        private static GameObject Clone(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.active = false;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(clone, field.GetValue(component));
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject).transform.parent = copy.transform;
            }
            copy.active = original.active;
            return copy;
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent here, though Unity sends both to a destroyed object's
        /// behaviours.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (ReferenceEquals(gameObject, null))
            {
                return;
            }
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in gameObject.transform)
            {
                DestroyImmediate(child.gameObject);
            }
            gameObject.transform.parent = null;
            Engine.objects.Remove(gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get
            {
                return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// The first active object of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's Find also accepts a path of names joined by
            // slashes.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Only Awake follows activation here; Unity also sends OnEnable and OnDisable when the
        /// object's active state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public void SendMessage(string methodName)
        {
            // A message that no component handles is dropped silently here, whereas Unity's
            // default SendMessage logs an error for a missing receiver.
            foreach (Component component in components.ToArray())
            {
                Engine.Send(component, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                // Local position and rotation stay as they were here, whereas Unity's parent
                // setter keeps the world position and changes the local values.
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                Engine.Wake(gameObject);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Walks a copy of the children, so a child may be destroyed or moved meanwhile.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            Engine.Routine routine = new Engine.Routine();
            routine.owner = this;
            routine.name = methodName;
            routine.steps = (IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null);
            if (routine.Step())
            {
                Engine.routines.Add(routine);
            }
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        /// <summary>
        /// Calls the method by name after delay seconds, even while the object is inactive.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Engine.now + time));
        }
    }

    /// <summary>
    /// The host's side of the stand-in: runs frames, holds keys, and clears the scene between launches.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        internal static double now;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            private double resumeAt;

            /// <summary>
            /// Runs to the next yield once the last one is over; false when the coroutine has ended.
            /// </summary>
            public bool Step()
            {
                if (now < resumeAt)
                {
                    return true;
                }
                if (steps.MoveNext() == false)
                {
                    return false;
                }
                WaitForSeconds wait = steps.Current as WaitForSeconds;
                resumeAt = wait == null ? 0 : now + wait.seconds;
                return true;
            }
        }

        /// <summary>
        /// One frame: time moves on, then Start, Update, OnGUI, due Invoke calls and coroutines.
        /// </summary>
        public static void Frame()
        {
            if (Application.hasQuit)
            {
                return;
            }
            // Time moves by a fixed step each frame, 1/60 of a second when no rate is set, rather
            // than by measured real time as in Unity.
            now += 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Broadcast("Start");
            Broadcast("Update");
            Broadcast("OnGUI");
            foreach (Tuple<MonoBehaviour, string, double> invoke in invokes.ToArray())
            {
                if (invoke.Item3 <= now && Application.hasQuit == false)
                {
                    invokes.Remove(invoke);
                    Send(invoke.Item1, invoke.Item2);
                }
            }
            // Coroutines resume here after OnGUI and the Invoke calls, whereas Unity resumes those
            // waiting on null or a finished wait right after Update.
            foreach (Routine routine in routines.ToArray())
            {
                // A routine ends here only when its owner is destroyed or its steps run out; Unity
                // also stops a behaviour's coroutines when its object is deactivated.
                if (routines.Contains(routine) && Application.hasQuit == false && (!routine.owner || routine.Step() == false))
                {
                    routines.Remove(routine);
                }
            }
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-9;
            while (now < end && Application.hasQuit == false)
            {
                Frame();
            }
        }

        /// <summary>
        /// An object under parent, or else an inactive root, as a scene is built before it is
        /// activated.
        /// </summary>
        public static GameObject Build(string name, GameObject parent)
        {
            GameObject gameObject = new GameObject(name);
            if (parent == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.transform.parent = parent.transform;
            }
            return gameObject;
        }

        /// <summary>
        /// Holds the key for one frame.
        /// </summary>
        public static void Hold(KeyCode key)
        {
            heldKeys.Add(key);
            Frame();
            heldKeys.Remove(key);
        }

        /// <summary>
        /// Ends the launch: every object is destroyed and time, frame rate and quit start over.
        /// PlayerPrefs stay.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Object.DestroyImmediate(gameObject);
            }
            routines.Clear();
            invokes.Clear();
            Resources.assets.Clear();
            now = 0;
            Application.targetFrameRate = -1;
            Application.hasQuit = false;
            Application.loadedLevelName = null;
            GUI.lastTexture = null;
        }

        private static void Broadcast(string message)
        {
            // Start goes to the behaviours not started yet, every other message to those started.
            bool isStart = message == "Start";
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    if (Application.hasQuit || !gameObject.activeInHierarchy || !behaviour.enabled || behaviour.started == isStart)
                    {
                        continue;
                    }
                    behaviour.started = true;
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Awake, once, for each component of an object active in the hierarchy, and of its children.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy == false)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (behaviour.awoken == false)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a message by name, public or private, declared on the class or a base class. An
        /// exception is logged, as the engine does, and the frame goes on.
        /// </summary>
        internal static void Send(Component component, string message)
        {
            MethodInfo method = Find(component.GetType(), message);
            try
            {
                if (method != null)
                {
                    method.Invoke(component, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static MethodInfo Find(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }
    }
}
