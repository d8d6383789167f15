// Stand-in for Unity, not the engine: the object model (objects, game objects, components,
// transforms), with only the members the scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // False for null and for an object that Destroy has removed.
        public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

        // Copies the whole GameObject (of a component too) into the loaded scene and returns the
        // same kind as the original.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            if (original is Component component)
            {
                return (T)(Object)copy.components[source.components.IndexOf(component)];
            }
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = copy is GameObject gameObject ? gameObject.transform : (copy as Component).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                PlayerLoop.doomed.Add(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        // Looks on this object first, then on its descendants.
        public T GetComponentInChildren<T>()
        {
            if (GetComponent<T>() is T found) return found;
            foreach (Transform child in transform)
            {
                if (child.gameObject.GetComponentInChildren<T>() is T inChild) return inChild;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Active objects of the loaded scene, at any depth.
        public static GameObject Find(string name) =>
            SceneManager.objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.objects.FindAll(gameObject => gameObject.tag == tag && gameObject.activeInHierarchy).ToArray();

        // A copy with its children and components and their field values, put in the loaded scene.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components)
            {
                if (component == transform) continue;
                Component field = component.Clone();
                field.gameObject = copy;
                copy.components.Add(field);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    // Enumerates its direct children. A child moves with its parent.
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        Transform parentTransform;

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting it keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
