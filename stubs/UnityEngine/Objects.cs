// Stand-in for the Unity engine's scene objects (UnityEngine): Object, GameObject, Component,
// Transform, MonoBehaviour, BoxCollider and Vector3, with only the members the AutoBook scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference gives false in this stub; Unity's operator also gives false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null;

        /// <summary>Takes effect at the end of the frame; until then the object is still a child.</summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add((GameObject)obj);

        /// <summary>
        /// Copies the object with its children and components, public fields included. A field
        /// that points inside the original points at its copy in the clone, as in Unity.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<object, object>();
            GameObject Copy(GameObject from, Transform parent)
            {
                var to = new GameObject(from.name) { active = from.active };
                to.transform.parent = parent;
                copies[from] = to;
                copies[from.transform] = to.transform;
                foreach (var component in from.components)
                    copies[component] = to.AddComponent(component.GetType());
                foreach (Transform child in from.transform)
                    Copy(child.gameObject, to.transform);
                return to;
            }
            var clone = Copy(original, null);
            clone.name += "(Clone)";
            // Only public fields are copied here, and a list a field holds is shared with the
            // original; Unity also copies private serialized fields and gives the clone its own
            // list.
            foreach (var (from, to) in copies.Where(pair => pair.Key is Component).ToList())
                foreach (var field in from.GetType().GetFields())
                {
                    var value = field.GetValue(from);
                    field.SetValue(to, value != null && copies.TryGetValue(value, out var copy) ? copy : value);
                }
            Engine.scene.Add(clone);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>As Unity's serializer leaves them, public string fields start empty, not null.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            foreach (var field in type.GetFields().Where(f => f.FieldType == typeof(string) && f.GetValue(component) == null))
                field.SetValue(component, "");
            components.Add(component);
            return component;
        }

        /// <summary>An active object of the scene with that name, else null.</summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);

        /// <summary>Calls the method, public or private, on each component that has it.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no component has is silently skipped here; Unity's default SendMessage
            // reports an error.
            foreach (var component in components.ToList())
                Engine.Call(component, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                // Setting a null parent drops the object from the scene here, unlike Unity, where
                // it becomes a root.
                Engine.scene.Remove(gameObject);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void DetachChildren()
        {
            foreach (var child in children.ToList())
                child.parent = null;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine, this);
        public void StartCoroutine(string methodName) => Engine.StartCoroutine((IEnumerator)Engine.Call(this, methodName), this);
        public void StartCoroutine(string methodName, object value) => Engine.StartCoroutine((IEnumerator)Engine.Call(this, methodName, value), this);

        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class BoxCollider : Component
    {
        public Vector3 size;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
