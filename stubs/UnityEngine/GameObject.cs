// Stand-in for the Unity engine's GameObject: a named, tagged holder of components with a
// transform. A new one is part of the loaded scene; a prefab (PlayerLoop.CreatePrefab) is not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool persistent;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public ParticleSystem particleSystem
        {
            get { return GetComponent<ParticleSystem>(); }
        }

        public void SetActive(bool value)
        {
            // Unity also sends OnEnable or OnDisable to the object's behaviours here; this stub
            // only sets the flag.
            active = value;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// As Unity's serializer does, each null public field of a [Serializable] class type gets a
        /// new instance and each null public array an empty one. Awake runs on a live object.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            Attach(component);
            FillSerializedFields(component, 0);
            // Unity holds Awake back until an inactive object is activated; this stub wakes the
            // behaviour whether the object is active or not, or queues it during a scene load.
            if (!isPrefab && component is MonoBehaviour)
                PlayerLoop.Awaken((MonoBehaviour)component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return PlayerLoop.objects.Find(gameObject => gameObject.tag == tag && gameObject.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new object[] { value });
        }

        /// <summary>
        /// Calls the method on every behaviour that has it; one that returns IEnumerator runs as a
        /// coroutine.
        /// </summary>
        void Send(string methodName, object[] arguments)
        {
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null)
                    continue;
                MethodInfo method = PlayerLoop.FindMethod(behaviour.GetType(), methodName, arguments.Length);
                object[] given = arguments;
                if (method == null && arguments.Length > 0)
                {
                    method = PlayerLoop.FindMethod(behaviour.GetType(), methodName, 0);
                    given = new object[0];
                }
                // Unity by default logs an error when no behaviour has the method; this stub skips
                // it silently.
                if (method == null)
                    continue;
                IEnumerator routine = PlayerLoop.Call(behaviour, method, given) as IEnumerator;
                if (routine != null)
                    behaviour.StartCoroutine(routine);
            }
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        static void FillSerializedFields(object target, int depth)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(target) != null || depth > 6)
                    continue;
                if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(type);
                    FillSerializedFields(value, depth + 1);
                    field.SetValue(target, value);
                }
            }
        }
    }
}
