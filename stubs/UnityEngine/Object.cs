// A stand-in for Unity: objects, game objects, components, the transform hierarchy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string nameField = string.Empty;

        public virtual string name { get => nameField; set => nameField = value; }

        /// <summary>
        /// Returns only the name; Unity's Object.ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// Clones the whole hierarchy of original with its components and their fields, points
        /// every reference into that hierarchy at its clone, then wakes the clone.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneObjects(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            clone.Wake();
            return map[original];
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, source.transform.GetType());
            clone.activeSelfField = source.activeSelfField;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.parentField = parent;
            parent?.children.Add(clone.transform);
            foreach (Component component in source.components.Skip(1))
            {
                map[component] = clone.AddComponentQuietly(component.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObjects(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        /// <summary>
        /// Copies every instance field not marked NonSerialized, private ones included; Unity's
        /// Instantiate copies only serialized fields, so there a private field without
        /// SerializeField keeps its initial value.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        field.SetValue(to, CloneValue(field.GetValue(from), map));
                    }
                }
            }
        }

        internal static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object reference:
                    return map.TryGetValue(reference, out Object clone) ? clone : reference;
                case UnityEventBase unityEvent:
                    return unityEvent.Clone(map);
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CloneValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CloneValue(item, map));
                    }
                    return listCopy;
                // Any other reference, such as an instance of a plain class, ends up shared by
                // original and clone, whereas Unity copies a field of a Serializable class by
                // value.
                default:
                    return value;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The components of type T on active objects of the scene, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so GameObject as T finds nothing here, unlike Unity,
            // which returns the active game objects.
            return SceneManager.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// FindObjectsOfTypeAll sees only components of scene objects; Unity's also returns loaded
    /// assets and hidden objects.
    /// </summary>
    public static class Resources
    {
        /// <summary>The components of type T on every object of the scene, inactive ones too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => SceneManager.objects.SelectMany(go => go.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfField = true;

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        /// <summary>A new object of the current scene; a RectTransform may stand for its Transform.</summary>
        public GameObject(string name, Type transformType)
        {
            this.name = name;
            Transform transform = (Transform)Activator.CreateInstance(transformType);
            transform.gameObject = this;
            components.Add(transform);
            SceneManager.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfField)
                return;
            transform.ChangeHierarchy(() => activeSelfField = value);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Active objects only: this one first, then its children depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
                return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)AddComponentQuietly(typeof(T));
            if (!SceneManager.loading && activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
            return component;
        }

        internal Component AddComponentQuietly(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the first method of that name on this object's scripts that takes the arguments given.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (Component component in components.ToArray())
            {
                // Stops at the first script that takes the call, whereas Unity's SendMessage calls
                // the method on every script of the object.
                if (PersistentCall.TryInvoke(component, methodName, args))
                    return;
            }
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Awake (once) and OnEnable for the scripts of this active subtree.</summary>
        internal void Wake()
        {
            if (SceneManager.loading)
                return;
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                behaviour.Enable();
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectField;

        public GameObject gameObject { get => gameObjectField; internal set => gameObjectField = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles = Vector3.zero;

        public Transform parent { get => parentField; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored, as this Transform keeps no position; Unity adjusts the
        /// local position when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            ChangeHierarchy(() =>
            {
                parentField?.children.Remove(this);
                parentField = newParent;
                newParent?.children.Add(this);
            });
        }

        public void SetAsLastSibling()
        {
            // A transform without a parent is left where it is; Unity moves a root object to the
            // end of the scene's root order.
            if (parentField == null)
                return;
            parentField.children.Remove(this);
            parentField.children.Add(this);
        }

        /// <summary>
        /// Runs a change of activity or parent; objects of this subtree that become active are
        /// woken, those that become inactive lose their coroutines.
        /// </summary>
        internal void ChangeHierarchy(Action change)
        {
            var subtree = new List<GameObject>();
            Gather(this, subtree);
            bool[] wasActive = subtree.Select(go => go.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                bool isActive = subtree[i].activeInHierarchy;
                if (isActive == wasActive[i] || SceneManager.loading)
                    continue;
                foreach (MonoBehaviour behaviour in subtree[i].components.OfType<MonoBehaviour>())
                {
                    // Deactivation here only stops coroutines; Unity also calls OnDisable on each
                    // enabled script that goes inactive.
                    if (isActive)
                        behaviour.Enable();
                    else
                        behaviour.StopAllCoroutines();
                }
            }
        }

        static void Gather(Transform transform, List<GameObject> subtree)
        {
            subtree.Add(transform.gameObject);
            foreach (Transform child in transform.children)
            {
                Gather(child, subtree);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition = Vector2.zero;
        public Vector2 sizeDelta = Vector2.zero;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>The size is the parent's, scaled by the anchors' spread, plus sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = parent is RectTransform parentRect ? new Vector2(parentRect.rect.width, parentRect.rect.height) : Vector2.zero;
                Vector2 size = Vector2.Scale(anchorMax - anchorMin, parentSize) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        /// <summary>The upper right corner's offset from the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }
    }
}
