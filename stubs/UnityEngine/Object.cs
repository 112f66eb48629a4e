// Stand-in for the Unity engine, not the engine: objects, components and transforms, only what src/ and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static implicit operator bool(Object o)
        {
            return o is object && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
                return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object o, float t = 0)
        {
            if (o)
                PlayerLoop.destroyQueue.Add((o, Time.time + t));
        }

        // A plain copy: the name, tag and place, without components or children.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal virtual void Remove()
        {
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Only activeSelf is checked here. Unity's Find skips objects that are inactive in the
            // hierarchy, so a child of a hidden parent is found here but not in Unity.
            return SceneManager.objects.Find(g => g.activeSelf && g.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf)
                c.Call("Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T && !c.destroyed);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. Unity also sends OnEnable or OnDisable and deactivates the
            // children in the hierarchy, which this stub does not do.
            activeSelf = value;
        }

        public void SendMessage(string method, SendMessageOptions options)
        {
            SendMessage(method, null, options);
        }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= c.Call(method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }

        internal override void Remove()
        {
            base.Remove();
            SceneManager.objects.Remove(this);
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform)
                child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string method, SendMessageOptions options)
        {
            gameObject.SendMessage(method, options);
        }

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(method, value, options);
        }

        // Calls a script method by name, private ones too; an exception is logged, as Unity does.
        internal bool Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return false;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child keeps its offset from its parent, so it follows it.
        public Vector3 position
        {
            // The offset is a plain sum. Unlike in Unity, a parent's rotation and scale do not
            // turn or stretch its children's positions.
            get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
            set { localPosition = parentTransform ? value - parentTransform.position : value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                parentTransform = value;
                // Setting the parent to null throws here, while in Unity it detaches the child.
                // The child is also not taken out of its old parent's list.
                value.children.Add(this);
                position = p;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        // Turns about the vertical axis to face the target.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float half = (float)System.Math.Atan2(d.x, d.z) / 2;
            rotation = new Quaternion(0, (float)System.Math.Sin(half), 0, (float)System.Math.Cos(half));
        }
    }
}
