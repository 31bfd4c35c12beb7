// Stand-in for the Unity engine's Object, the base of all that the engine holds. Instantiate
// clones a whole hierarchy, Destroy is done at the end of the frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static Object Instantiate(Object original)
        {
            // Unity also clones a lone Component; this stub takes only a GameObject, and anything
            // else fails the cast.
            GameObject clone = Clone((GameObject)original);
            PlayerLoop.Awaken(clone);
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            PlayerLoop.Awaken(clone);
            return clone;
        }

        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            // Unity keeps only root objects this way and warns otherwise; this stub keeps the
            // target's whole root hierarchy.
            gameObject.transform.root.gameObject.persistent = true;
        }

        /// <summary>
        /// The first live, active object of the type, in creation order.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in PlayerLoop.objects.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(gameObject))
                    found.Add(gameObject);
                foreach (Component component in gameObject.components)
                    if (type.IsInstanceOfType(component))
                        found.Add(component);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Each component is created anew and gets the original's public fields; a reference to an
        /// object inside the hierarchy points at its clone, any other reference stays.
        /// </summary>
        static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject root = CloneObjects(original, null, clones);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (!(pair.Key is Component) || pair.Key is Transform)
                    continue;
                // Only public fields are copied; Unity also copies SerializeField private ones.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    field.SetValue(pair.Value, CloneValue(field.GetValue(pair.Key), clones));
                if (pair.Key is Behaviour)
                    ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
            }
            return root;
        }

        static GameObject CloneObjects(GameObject original, Transform parent, Dictionary<Object, Object> clones)
        {
            // The clone keeps the original's name; Unity adds (Clone) to it.
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            clones[original] = copy;
            clones[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(componentCopy);
                clones[component] = componentCopy;
            }
            for (int i = 0; i < original.transform.childCount; i++)
                CloneObjects(original.transform.GetChild(i).gameObject, copy.transform, clones);
            return copy;
        }

        static object CloneValue(object value, Dictionary<Object, Object> clones)
        {
            Object obj = value as Object;
            if (obj != null)
                return clones.TryGetValue(obj, out Object clone) ? clone : obj;
            Array array = value as Array;
            // A [Serializable] class instance or List stays shared with the original; Unity would
            // give the clone its own copy.
            if (array == null)
                return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(CloneValue(copy.GetValue(i), clones), i);
            return copy;
        }
    }
}
