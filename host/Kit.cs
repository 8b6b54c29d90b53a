// Scene-building helpers: what the Unity editor's scene files hold (objects, components, serialized values, UI
// wiring), written as code for the host's scene builders and the tests.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each UI builder here makes a child object named by its name argument under the given parent,
/// adds the component and returns it, so calls can nest and later lookups by path find them.
/// </summary>
public static class Kit
{
    /// <summary>
    /// The parent is set with worldPositionStays false, so position is local to the parent; with no
    /// parent the object sits at the root and position is its world position.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>A prefab (an asset, in no scene), registered under its Resources path when one is given.</summary>
    public static GameObject Prefab(string name, string resourcesPath = null)
    {
        var go = Engine.CreatePrefab(name);
        // Registering the prefab lets Resources.Load find it by that path; ItemPrefabs relies on
        // this to skip items already made.
        if (resourcesPath != null) Resources.Register(resourcesPath, go);
        return go;
    }

    /// <summary>Adds a component and sets its serialized fields, e.g. Add&lt;LoadSlot&gt;(go, "saveID", 0).</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        // An existing component of type T is reused, so a second Add on the same object fills in
        // more fields rather than adding a duplicate. Fields are read as name and value pairs, and
        // a trailing unpaired entry is ignored.
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        for (int i = 0; i + 1 < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    /// <summary>Sets a field or property, public or private, declared on the type or a base.</summary>
    public static void Set(object target, string name, object value)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        // The walk goes up from the runtime type with DeclaredOnly, because a private field of a
        // base class is not returned when searching from the derived type. At each level a field
        // wins over a property, read-only properties are passed over, and a name found nowhere
        // throws MissingFieldException.
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, all | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
            var p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
            if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    static object Convert(object value, Type type)
    {
        // An array not already of the member's type is rebuilt element by element. For example, a
        // GameObject[] given for a Component-typed array becomes an array of those objects'
        // components.
        if (value is Array a && type.IsArray && !type.IsInstanceOfType(value))
        {
            var r = Array.CreateInstance(type.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) r.SetValue(Convert(a.GetValue(i), type.GetElementType()), i);
            return r;
        }
        // A GameObject given for a component-typed member is replaced by its component of that
        // type, or by null if it has none.
        if (value is GameObject g && typeof(Component).IsAssignableFrom(type)) return Comp(g, type);
        return value;
    }

    static object Comp(GameObject g, Type type)
    {
        // Only components on g itself count, not those of its children, and the first that fits
        // the type is taken.
        foreach (var c in g.GetComponentsInChildren<Component>()) if (c.gameObject == g && type.IsInstanceOfType(c)) return c;
        return null;
    }

    public static GameObject Canvas(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        go.AddComponent<Canvas>();
        return go;
    }

    public static Text Text(GameObject parent, string name, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(GameObject parent, string name, float fill = 1)
    {
        var i = Obj(name, parent).AddComponent<Image>();
        i.fillAmount = fill;
        return i;
    }

    public static Button Button(GameObject parent, string name, UnityAction onClick, string label = null)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        // The label becomes a child named Text, so GameHost.Screen lists it as the button's path
        // followed by /Text.
        if (label != null) Text(b.gameObject, "Text", label);
        return b;
    }

    public static Toggle Toggle(GameObject parent, string name, bool isOn, UnityAction<bool> onChange)
    {
        var t = Obj(name, parent).AddComponent<Toggle>();
        // isOn is set before the listener is added, so this first value does not call onChange.
        t.isOn = isOn;
        if (onChange != null) t.onValueChanged.AddListener(onChange);
        return t;
    }

    public static Slider Slider(GameObject parent, string name, float min, float max, float value, UnityAction<float> onChange)
    {
        var s = Obj(name, parent).AddComponent<Slider>();
        // minValue and maxValue are set before value, and the listener is added last, so building
        // the slider does not call onChange.
        s.minValue = min; s.maxValue = max; s.value = value;
        if (onChange != null) s.onValueChanged.AddListener(onChange);
        return s;
    }

    public static Dropdown Dropdown(GameObject parent, string name, string[] options, UnityAction<int> onChange)
    {
        var d = Obj(name, parent).AddComponent<Dropdown>();
        foreach (var o in options) d.options.Add(new Dropdown.OptionData(o));
        if (onChange != null) d.onValueChanged.AddListener(onChange);
        return d;
    }
}
