// Stand-in for the Unity engine: objects, their components and the scripts' base classes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed => this is Component component ? component.gameObject.isDestroyed : this is GameObject o && o.isDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(GameObject obj)
        {
            if (obj != null)
            {
                Engine.destroying.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        /// <summary>
        /// Unlike Unity, only the original's own components are copied, as shallow member-wise
        /// clones, and its children are not copied; a null parent throws here unless
        /// instantiateInWorldSpace is true.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace = false)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Vector3 position = original.transform.position;
            copy.transform.position = instantiateInWorldSpace ? position : parent.position + parent.rotation * position;
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool isDestroyed, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            // The delay is rounded to a whole number of frames of Time.deltaTime, unlike Unity's
            // time-based Invoke.
            Engine.invokes.Add((Engine.frame + (int)System.Math.Round(time / Time.deltaTime), this, methodName));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => i.target == this && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Setting rotation here neither moves nor turns the children, which Unity's children would
        /// follow.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 move = value - worldPosition;
                worldPosition = value;
                children.ForEach(child => child.position += move);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }
}
