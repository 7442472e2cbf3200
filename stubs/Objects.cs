// Stand-in for the Unity engine, which can't be had here: objects, components, scripts and the
// attributes the scripts carry. Own code, written from the scripts' calls; see ENGINE.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object counts as null, as in the engine.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (bool)a || (bool)b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The object is cast to GameObject, so passing a component throws here, while Unity can
        /// destroy a single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.Destroy((GameObject)obj, t);
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).keep = true;
        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();

        /// <summary>
        /// Only a GameObject original works here. Its children are not copied and the rotation is
        /// ignored, while Unity clones any Object with its whole hierarchy and sets the rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var from = original as GameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
            copy.transform.localScale = from.transform.localScale;
            copy.transform.position = position;
            copy.SetActive(from.activeSelf);
            foreach (var c in from.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.awoken = m.started = false;
                copy.Attach(clone);
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            components.Add(transform = new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T { gameObject = this });
        internal Component Attach(Component c)
        {
            components.Add(c);
            Host.Wake();
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string t) => tag == t;
        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    // Children move with their parent and take its scale.
    public class Transform : Component
    {
        /// <summary>
        /// Assigning parent keeps localPosition, so the world position shifts. In Unity, setting
        /// parent keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Scale(value - parent.position, parent.lossyScale.Inverse);
        }
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
}
