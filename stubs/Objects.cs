// The engine's stand-in, not the engine: objects, components and scripts, written from what this
// project's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object does not compare equal to null in this stub, unlike Unity, whose ==
    /// treats it as null.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj) => Host.Destroy(obj);

        public static void Destroy(Object obj, float t) => Host.Later(t, () => Host.Destroy(obj));

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.Objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        /// <summary>Active itself and under active parents.</summary>
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating runs no OnDisable here, and neither does disabling a script, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>())
                {
                    if (m.gameObject.activeInHierarchy) Host.Wake(m);
                }
            }
        }

        /// <summary>Awake then OnEnable run at once when the object is active.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) Host.Wake(m);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The object itself first, then its descendants.</summary>
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));

        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>Calls the method, private or public, on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) Host.Call(m, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are included in this stub, unlike Unity, which skips them unless
        /// asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    /// <summary>
    /// Position only is inherited: a child keeps its offset from its parent. The rotation is a plain
    /// facing direction.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Vector3 forward => rotation.facing;
        public Vector3 right => Vector3.Cross(Vector3.up, forward).normalized;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>A disabled script gets no FixedUpdate or Update; enabling it again runs OnEnable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                if (value && !was && this is MonoBehaviour m && gameObject.activeInHierarchy) Host.Wake(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);

        /// <summary>Stops only routines started by that name; the scripts start none by name.</summary>
        public void StopCoroutine(string methodName)
        {
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double due;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
