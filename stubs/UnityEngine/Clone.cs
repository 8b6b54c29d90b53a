// Stand-in for Unity's Instantiate and its serialization rules: deep copy of a GameObject tree with the fields
// Unity serializes (scripts) or the whole state (engine components), references inside the tree remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
    internal static class Clone
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Whether Unity serializes a value of this type.
        internal static bool Serializable(Type t)
        {
            // Nested containers such as int[][] or List<int[]> count as serializable here, whereas
            // Unity does not serialize them.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == engine || !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false);
        }

        // The fields Unity serializes on a script or [Serializable] class: public or [SerializeField], not static,
        // not [NonSerialized], not readonly, of a serializable type; base classes first.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !(t.Assembly == engine && typeof(Object).IsAssignableFrom(t)); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(Fields)).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType));
        }

        // Constructed normally (field initialisers run); a class with no parameterless constructor is left
        // unconstructed, as Unity does.
        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if (source == null)
            {
                var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                CopyFields(original, copy, typeof(Object), new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.hold++;
            GameObject clone;
            try
            {
                clone = CopyTree(source, null, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c) CopyComponent(c, (Component)pair.Value, map);
                if (position.HasValue) { clone.tr.position = position.Value; clone.tr.rotation = rotation; }
            }
            finally { Engine.hold--; }
            if (Engine.hold == 0) Engine.SyncTree(clone);
            return (Object)map[original];
        }

        // New objects and components for the tree, constructed normally, no messages yet.
        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            var n = new GameObject(g.name, g.tr is RectTransform) { tag = g.tag, layer = g.layer, isStatic = g.isStatic, self = g.self };
            map[g] = n;
            map[g.tr] = n.tr;
            if (parent != null) n.tr.SetParent(parent, false);
            foreach (var c in g.components)
                if (!(c is Transform)) { var copy = (Component)New(c.GetType()); n.Attach(copy); map[c] = copy; }
            foreach (var t in g.tr.children) CopyTree(t.go, n.tr, map);
            return n;
        }

        static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform t)
            {
                var n = (Transform)to;
                n.lp = t.lp; n.lr = t.lr; n.ls = t.ls;
                if (t is RectTransform) CopyFields(t, n, typeof(Transform), map);
                return;
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            CopyFields(from, to, typeof(Component), map);
        }

        // Copies the fields declared below 'stop' (engine types: all state; project types: the serialized fields).
        static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(object); t = t.BaseType)
            {
                bool state = t.Assembly == engine;
                foreach (var f in state ? t.GetFields(Fields) : SerializedFields(t).Where(f => f.DeclaringType == t))
                    f.SetValue(to, Copy(f.GetValue(from), map, state));
            }
        }

        static object Copy(object v, Dictionary<object, object> map, bool state)
        {
            // A null field stays null in the copy, whereas Unity's serializer gives a null field
            // of a [Serializable] class, array or list a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object known)) return known;
            if (v is Object) return v;
            Type t = v.GetType();
            if (v is Delegate d)
                return d.GetInvocationList().Aggregate((Delegate)null, (all, x) => Delegate.Combine(all,
                    x.Target != null && map.TryGetValue(x.Target, out object target) ? Delegate.CreateDelegate(x.GetType(), target, x.Method) : x));
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                map[v] = na;
                if (a.Rank == 1 && !t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, state), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (var e in (IList)v) list.Add(Copy(e, map, state));
                return list;
            }
            if (t.Assembly == engine || !state && Serializable(t) && !(v is IEnumerable))
            {
                object n = New(t);
                // Recording the copy in map keeps shared references shared: two serialized fields
                // holding one [Serializable] instance end up with one copy. Unity's serializer
                // stores such classes inline and gives each field its own copy.
                map[v] = n;
                CopyFields(v, n, typeof(object), map);
                return n;
            }
            if (state && v is IEnumerable && t.IsGenericType)
            {
                try { return Activator.CreateInstance(t, v); }
                catch (MissingMethodException) { }
            }
            return v;
        }
    }
}
