// Stand-in for the Unity engine: objects, components and the messages that behaviours get.
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    // Destroyed objects compare equal to null, as in Unity.
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class SerializeField : Attribute
    {
    }

    // What the Inspector does: sets a serialized field, private or not, by reflection.
    public static class Inspector
    {
        public static T Set<T>(this T target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        public readonly Transform transform;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent here, only after a whole scene is composed, whereas Unity calls
            // Awake inside AddComponent on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    // A child stands and faces where its parent does.
    public class Transform
    {
        public GameObject gameObject;
        public Transform parent;
        private Vector3 ownPosition;
        private Vector3 ownForward = new Vector3(0, 0, 1);

        public Vector3 position
        {
            // A parented transform takes its parent's position and facing outright, whereas Unity
            // combines them with the child's local offset and rotation.
            get => parent?.position ?? ownPosition;
            set => ownPosition = value;
        }

        public Vector3 forward
        {
            get => parent?.forward ?? ownForward;
            set => ownForward = value.normalized;
        }

        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
        internal bool started;

        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));

        internal void Send(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        internal static List<MonoBehaviour> All() => GameObject.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
