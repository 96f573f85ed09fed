// Stands in for Unity's UnityEngine objects: Object, GameObject, components and Transform. Not Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Two distinct objects that are both destroyed compare equal here, while Unity compares
        /// them by reference and finds them unequal; a destroyed object equals null in both.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool Gone(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// Only whole GameObjects can be destroyed here: passing a component throws
        /// InvalidCastException, while Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy((GameObject)obj, t);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original as GameObject, position, rotation) as T;
        }

        internal virtual object Copy()
        {
            return MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Sync();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Sync();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName);
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        internal virtual void Step()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, alive, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        internal void Sync()
        {
            bool live = gameObject.activeInHierarchy;
            if (live && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (live != alive)
            {
                alive = live;
                Engine.Call(this, live ? "OnEnable" : "OnDisable");
            }
        }

        internal override object Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.alive = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 eulerAngles;
        Transform parentTransform;
        Vector3 local;

        /// <summary>
        /// World position is the local offsets summed up the parent chain, with parent rotation and
        /// scale ignored, unlike Unity, which applies both.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Quaternion localRotation
        {
            get => Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
            set => eulerAngles = value.eulerAngles;
        }

        internal bool IsWithin(Transform root)
        {
            return ReferenceEquals(this, root) || parentTransform != null && parentTransform.IsWithin(root);
        }
    }
}
