// Stand-in for the Unity engine core: Object (fake null, Instantiate, Destroy, Find), GameObject, Component,
// Behaviour, and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public string name
        {
            get { var c = this as Component; return c != null && c.go != null ? c.go.name : objName; }
            set { var c = this as Component; if (c != null && c.go != null) c.go.name = value; else objName = value; }
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A Transform passed here is dropped silently; Unity also keeps it but logs an error.
            if (obj != null && !(obj is Transform)) Engine.destroyQueue.Add(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go != null) go.transform.root.gameObject.scene = Engine.keep;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Engine.Live(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Live(typeof(T)).Cast<T>().ToArray(); }
        public static Object Instantiate(Object original) { return Clone.Instantiate(original, null, default(Quaternion)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Instantiate(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // Unity's comparison: a destroyed object equals null.
        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object exists) { return !Dead(exists); }
        public static bool operator ==(Object x, Object y) { return Dead(x) || Dead(y) ? Dead(x) && Dead(y) : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, active, started; // Awake sent; OnEnable sent and not yet OnDisable; Start sent

        public Transform transform { get { return go.transform; } }
        public GameObject gameObject { get { return go; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponents<T>() { return go.components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInParent<T>() { return GameObject.Up(go).OfType<T>().ToArray(); }
        public bool CompareTag(string tag) { return go.tag == tag; }
    }

    public class Behaviour : Component
    {
        // Off rather than on, so a script made without its constructor (Unity makes every script enabled) starts enabled.
        bool off;
        public bool enabled
        {
            get { return !off; }
            set { if (off == value) { off = !value; Engine.Sync(this); } }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool self = true, asset;
        internal SceneData scene;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            scene = Engine.building ?? Engine.active;
            Engine.objects.Add(this);
            Attach(rect ? new RectTransform() : new Transform());
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string can be set as a tag here, and CompareTag and FindGameObjectWithTag accept any
        /// string too; Unity raises an error for a tag not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && !destroyed && (tr.parent == null || tr.parent.go.activeInHierarchy); } }
        public bool isStatic { get; set; }
        internal bool isAsset { get { return tr.root.go.asset; } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.SyncTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t) tr = t;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type type)
        {
            // Asking for a plain Transform, or for a RectTransform on an object that has one,
            // gives back the existing one; Unity refuses such a duplicate, logs an error and
            // returns null.
            if (typeof(Transform).IsAssignableFrom(type)) return tr is RectTransform || type == typeof(Transform) ? tr : tr.MakeRect();
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Clone.New(type);
            Attach(c);
            Engine.Sync(c);
            return c;
        }

        // Components of this object and its active children (depth first), as Unity's *InChildren.
        internal static IEnumerable<Component> Down(GameObject g)
        {
            if (!g.activeInHierarchy) yield break;
            foreach (var c in g.components.ToArray()) yield return c;
            foreach (var t in g.tr.children.ToArray())
                foreach (var c in Down(t.go)) yield return c;
        }
        // Components of this object and its parents, active objects only, as Unity's *InParent.
        internal static IEnumerable<Component> Up(GameObject g)
        {
            for (; g != null; g = g.tr.parent?.go)
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray()) yield return c;
        }
        static T First<T>(IEnumerable<Component> list)
        {
            foreach (var c in list) if (c is T t) return t;
            return default(T);
        }

        public T GetComponent<T>() { return First<T>(components); }
        public T GetComponentInChildren<T>() { return First<T>(Down(this)); }
        public T GetComponentInParent<T>() { return First<T>(Up(this)); }
        public T[] GetComponentsInChildren<T>() { return Down(this).OfType<T>().ToArray(); }

        /// <summary>Calls the method on every script of this object, if the object is active.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no script defines is skipped silently here; Unity's default
            // SendMessageOptions.RequireReceiver logs an error when nothing receives the message.
            if (!activeInHierarchy || isAsset) return;
            foreach (var c in components.ToArray()) Engine.Send(c, methodName, value);
        }

        /// <summary>The first active object with that name, or with that path ("Root/Child").</summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (var g in Engine.Live(typeof(GameObject)).Cast<GameObject>())
            {
                if (slash < 0) { if (g.name == name) return g; continue; }
                if (g.tr.parent != null || g.name != name.Substring(0, slash)) continue;
                Transform t = g.tr.Find(name.Substring(slash + 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Live(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class PropertyAttribute : Attribute { }
    public sealed class SerializeField : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
namespace UnityEngine.Rendering
{
    /// <summary>
    /// Only Off and On exist here; Unity's enum also has TwoSided and ShadowsOnly.
    /// </summary>
    public enum ShadowCastingMode { Off = 0, On = 1 }
    /// <summary>
    /// Unity's enum also has BlendProbes and BlendProbesAndSkybox between Off and Simple.
    /// </summary>
    public enum ReflectionProbeUsage { Off = 0, Simple = 3 }
}
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
