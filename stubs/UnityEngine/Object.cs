// Stands in for Unity's engine (UnityEngine), which no registry serves; it is not the engine.
// Objects, components and behaviours, with only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object target) => target is not null && !target.destroyed;

        public static void Destroy(Object target)
        {
            // Destruction happens at once here, while Unity delays it until after the current
            // frame's updates.
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                foreach (GameObject child in GameObject.all.Where(o => o.transform.parent == gameObject.transform).ToList())
                {
                    Destroy(child);
                }

                foreach (Component component in gameObject.components.ToList())
                {
                    Destroy(component);
                }

                GameObject.all.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                Component.all.Remove(component);
            }
        }

        /// <summary>
        /// Only a GameObject works here, and a component throws on the cast, while Unity keeps a
        /// component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public int layer;

        public Transform transform { get; }

        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public static GameObject Find(string name) => all.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            Component.all.Add(component);
            (component as MonoBehaviour)?.Call("Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public void SendMessage(string methodName, object value)
        {
            // A behaviour without the method is skipped silently; Unity's SendMessage by default
            // logs an error when no receiver is found.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal static readonly List<Component> all = new List<Component>();

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // World position is the parent's position plus localPosition, ignoring the parent's
            // rotation and scale, which Unity applies.
            get => parentTransform ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform ? value - parentTransform.position : value;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                parentTransform = value;
                position = worldPosition;
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
        }
    }
}
