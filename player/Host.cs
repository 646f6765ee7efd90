// The player's helpers for building scenes in code and for its commands: objects, their
// serialized fields, pointer presses and what an object shows.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>A new object, under the parent if given.</summary>
    public static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Adds a component and sets its serialized fields, as a scene file would.</summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        foreach (var (field, value) in fields) Set(c, field, value);
        return c;
    }

    public static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, All | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        PropertyInfo p = target.GetType().GetProperty(field, All);
        if (p == null) throw new MissingFieldException(target.GetType().Name, field);
        p.SetValue(target, value);
    }

    /// <summary>
    /// Fills each serialized field of the component that is still empty with blank art: a
    /// GameObject field gets a child of that name holding a RectTransform, Image, Text and Outline
    /// (a UI placeholder), an engine component field a child with that component, a Transform field
    /// a child's transform, a sprite, texture, material or clip field a blank asset. Fields typed as
    /// the game's own scripts, arrays and values are left to the scene code.
    /// </summary>
    public static T Wire<T>(T component) where T : Component
    {
        for (Type t = component.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
            {
                if (f.IsStatic || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(component) as UnityEngine.Object) continue;
                object value = Blank(f.FieldType, f.Name, component.transform);
                if (value != null) f.SetValue(component, value);
            }
        return component;
    }

    static object Blank(Type type, string name, Transform parent)
    {
        if (type == typeof(Sprite)) return BlankSprite(name);
        if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
        if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
        if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
        if (type == typeof(GameObject)) return Ui(name, parent.gameObject);
        if (type == typeof(Transform)) return Obj(name, parent.gameObject).transform;
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly)
        {
            GameObject go = Obj(name, parent.gameObject);
            if (typeof(UnityEngine.UI.Graphic).IsAssignableFrom(type)) go.AddComponent<RectTransform>();
            return go.AddComponent(type);
        }
        return null;
    }

    /// <summary>A uGUI object with blank art: RectTransform, Image, Text and Outline.</summary>
    public static GameObject Ui(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        go.AddComponent<UnityEngine.UI.Image>();
        go.AddComponent<UnityEngine.UI.Text>();
        go.AddComponent<UnityEngine.UI.Outline>();
        return go;
    }

    public static Sprite BlankSprite(string name)
    {
        return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }

    /// <summary>Finds an object by name or path, inactive ones included.</summary>
    public static GameObject FindAny(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go != null) return go;
        foreach (Transform t in Engine.GameObjects.Select(g => g.transform))
            if (t.name == name || (name.Contains("/") && Path(t).EndsWith(name))) return t.gameObject;
        return null;
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /// <summary>
    /// Sends a pointer press, release or click to the object's handlers (uGUI); whether the pointer
    /// reached it: it misses an object scaled (or under a parent scaled) to zero or sized to nothing.
    /// </summary>
    public static bool Pointer(GameObject go, string kind, Vector2 delta = default(Vector2))
    {
        Vector3 scale = go.transform.lossyScale;
        Vector2 size = go.transform is RectTransform rect ? rect.sizeDelta : new Vector2(1f, 1f);
        if (scale.x == 0f || scale.y == 0f || size.x == 0f || size.y == 0f) return false;
        string method = kind == "press" ? "OnPointerDown" : kind == "release" ? "OnPointerUp" : kind == "drag" ? "OnDrag" : "OnPointerClick";
        foreach (Component c in go.GetComponents<Component>())
        {
            Type handler = c.GetType().GetInterfaces().FirstOrDefault(i => i.Name == "I" + method.Substring(2) + "Handler");
            if (handler == null) continue;
            MethodInfo m = handler.GetMethod(method);
            object data = Activator.CreateInstance(m.GetParameters()[0].ParameterType, new object[] { null });
            Set(data, "delta", delta);
            m.Invoke(c, new[] { data });
        }
        return true;
    }

    /// <summary>The IMGUI buttons drawn in the last frame, then its labels and textures.</summary>
    public static void ListButtons()
    {
        foreach (var (rect, label) in GUI.DrawnButtons)
            Console.WriteLine("button (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") " + label);
        foreach (var (kind, rect, text) in GUI.DrawnLabelsAndTextures)
            Console.WriteLine(kind + " (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") " + text);
    }

    public static void Show(GameObject go)
    {
        Console.WriteLine(Path(go.transform) + ": active " + go.activeInHierarchy + " (self " + go.activeSelf + "), position " + go.transform.position);
        foreach (Component c in go.GetComponentsInChildren<Component>(true))
        {
            PropertyInfo text = c.GetType().GetProperty("text", All);
            if (text != null && text.PropertyType == typeof(string) && !string.IsNullOrEmpty((string)text.GetValue(c)))
                Console.WriteLine("  " + Path(c.transform) + " text: " + text.GetValue(c));
        }
    }
}
