// Part of the stand-in for the Unity engine: objects, the scene's GameObjects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene's objects and components in the static Scene lists and imitates Unity's
    /// object model on them. An object marked destroyed compares equal to null, and the Find calls
    /// read those lists. Destroy and SetActive end by calling Scene.StopDeadCoroutines.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !Dead(o);
        }

        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            GameObject copy = original.Copy(parent);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Unity destroys at the end of the frame and sends OnDisable and OnDestroy. This marks the
        /// object and its whole tree destroyed at once and sends neither.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.SetParent(null);
                foreach (Transform t in g.GetComponentsInChildren<Transform>())
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            Scene.StopDeadCoroutines();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Scene.components.Where(c => !c.destroyed && (includeInactive || c.gameObject.activeInHierarchy)).OfType<T>().ToArray();
        }

        internal object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefab;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Scene.objects.Add(this);
            AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only OnEnable is sent, when the object becomes active in the hierarchy; Unity also sends
        /// OnDisable when an object is deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) { return; }
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) { Scene.Send(b, "OnEnable"); }
                }
            }
            Scene.StopDeadCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null) { t.Adopt(transform); components.Remove(transform); }
                transform = t;
            }
            components.Add(c);
            if (!prefab) { Scene.components.Add(c); }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive children are included here, while Unity's default call skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) { return c; }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Scene.objects.Where(o => !o.destroyed && o.transform.parent == null)
                .SelectMany(o => o.transform.Tree()).Select(t => t.gameObject)
                .FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)c.Clone();
                cc.gameObject = copy;
                if (cc is MonoBehaviour m) { m.started = false; }
                copy.components.Add(cc);
                Scene.components.Add(cc);
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (c.Step()) { Scene.coroutines.Add(c); }
            return c;
        }

        public void StopAllCoroutines()
        {
            Scene.coroutines.ForEach(c => c.stopped |= c.owner == this);
        }
    }

    public class HideInInspector : System.Attribute { }
}
