// Stand-in for the Unity engine, not the engine: objects, components and transforms, with only the
// members that src/, the example and the tests call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        // False for null or destroyed.
        public static implicit operator bool(Object o) => (object)o != null && o.alive;

        // The object goes at the end of the frame, so it can still be read after this call.
        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool alive => base.alive && gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // This object first, then its children.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null) { found = child.GetComponentInChildren<T>(); }
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        // The engine finds its messages (Awake, Start, Update, FixedUpdate) by name, private as they are.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal override bool alive => base.alive && (transform.parent == null || transform.parent.gameObject.alive);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Awake runs at once on an active object.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Host.Deserialize(component);
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) { Host.Awake(behaviour); }
            return component;
        }

        // Active objects only.
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    /// <summary>
    /// Position and rotation, composed with the parent's; no scale.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the world position and rotation, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        // In its own space.
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        // Direct children only, active or not.
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
