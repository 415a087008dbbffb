// Stand-in for Unity's object model (UnityEngine): Object with Unity's null, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextID = 1;
        internal int instanceID = nextID++;
        internal bool destroyed;
        string objName;
        public virtual string name { get => objName; set => objName = value; }

        internal virtual bool alive => !destroyed;
        static bool isNull(Object o) => ReferenceEquals(o, null) || !o.alive;
        public static bool operator ==(Object a, Object b)
        {
            bool an = isNull(a), bn = isNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !isNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && isNull(this);
        public override int GetHashCode() => instanceID;
        public override string ToString() => name;
        internal Object shallowClone() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.instantiate(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.instantiate(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.instantiate(original, null, position, rotation);
        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (obj) Engine.destroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Engine.destroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.allObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroy, asset, placeholder;
        internal string sceneName;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here starts with a RectTransform as its transform, where Unity
            // gives a plain Transform to a GameObject made in code.
            transform = new RectTransform();
            transform.attach(this);
            components.Add(transform);
            Engine.register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool active => activeInHierarchy;
        public bool activeInHierarchy => !asset && alive && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) Engine.activeChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.attach(this);
            components.Add(c);
            Engine.componentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t)
        {
            // A type that is neither a Component nor an interface gives null in this stub, unlike
            // Unity, which throws an ArgumentException.
            if (!typeof(Component).IsAssignableFrom(t) && !t.IsInterface) return null;
            foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            // On a placeholder object, an engine component that is asked for and missing is added
            // on the spot, while Unity returns null for a missing component.
            if (placeholder && !t.IsAbstract && Engine.isEngineType(t)) return AddComponent(t);
            return null;
        }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void collect<T>(GameObject g, List<T> list, bool inactive)
        {
            if (!inactive && !g.activeSelfFlag) return;
            list.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform ch in g.transform.children.ToArray()) collect(ch.gameObject, list, inactive);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.components.Where(x => !x.destroyed).OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default;
        }
        public static GameObject FindGameObjectWithTag(string tag) => Engine.allObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        GameObject owner;
        internal void attach(GameObject g) { owner = g; }
        internal override bool alive => !destroyed && !ReferenceEquals(owner, null) && !owner.destroyed;
        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }
        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && alive) Engine.enabledChanged(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.stopCoroutines(c => c.owner == this && c.root == routine);
        public void Invoke(string method, float time) => Engine.invoke(this, method, time);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float waitUntil;
        internal int yieldFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal string scene;
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
