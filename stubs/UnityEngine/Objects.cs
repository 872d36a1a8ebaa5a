// Stands in for the Unity engine, which these machines lack: objects, components and transforms.
// It draws and plays nothing; it lets the game's code run.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string mName = string.Empty;
        internal bool mDestroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineLoop.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
                obj.OnDestroyed();
        }

        /// <summary>
        /// Only live MonoBehaviours are searched, disabled ones included. So asking for a Transform
        /// or a GameObject gives null in this stub, where Unity would return a matching object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineLoop.Find<T>();
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            EngineLoop.Keep(obj);
        }

        internal virtual void OnDestroyed()
        {
            mDestroyed = true;
        }

        // As in Unity, a destroyed object equals null and is false as a bool.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.mDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a;
            bool bLive = b;
            if (!aLive || !bLive)
                return aLive == bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> mComponents = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            mComponents.Add(component);
            if (component is MonoBehaviour)
                EngineLoop.Add((MonoBehaviour)(object)component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in mComponents)
            {
                if (component && component is T)
                    return (T)component;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in mComponents)
            {
                if (component && component is T)
                    found.Add((T)component);
            }
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        // Destroying an object destroys its components and its children.
        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            foreach (Transform child in transform.children.ToArray())
                DestroyImmediate(child.gameObject);
            foreach (Component component in mComponents)
                component.OnDestroyed();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position and scale without rotation: the world values go through the parents'.
    /// </summary>
    public class Transform : Component
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent leaves localPosition and localScale unchanged, so the world position
        /// moves with the new parent. Unity's parent setter instead keeps the world position and
        /// recomputes the local values.
        /// </summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (!ReferenceEquals(mParent, null))
                    mParent.children.Remove(this);
                mParent = value;
                if (!ReferenceEquals(value, null))
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(mParent, null) ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
        }

        public Vector3 lossyScale
        {
            get { return ReferenceEquals(mParent, null) ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }
}
