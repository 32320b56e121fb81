// The host's part: what Unity's editor would have saved in the scene and prefab files. These
// helpers create the objects, set the fields the inspector would set and wire buttons with
// persistent calls, as the editor does.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>A uGUI object spanning the given anchors of its parent.</summary>
    public static GameObject Ui(string name, Transform parent, float x0 = 0, float y0 = 0, float x1 = 1, float y1 = 1, bool active = true)
    {
        var g = new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent, false);
        var r = (RectTransform)g.transform;
        r.anchorMin = new Vector2(x0, y0);
        r.anchorMax = new Vector2(x1, y1);
        g.SetActive(active);
        return g;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A button that calls method(args) on target when pressed.</summary>
    public static Button Button(string name, Transform parent, Object target, string method, params object[] args)
    {
        GameObject g = Ui(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    public static Button Call(this Button b, Object target, string method, params object[] args)
    {
        b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    /// <summary>Sets a field as the inspector does, private [SerializeField] ones too.</summary>
    public static T Set<T>(this T c, string field, object value) where T : class
    {
        FieldInfo f = null;
        for (System.Type t = c.GetType(); f == null && t != null; t = t.BaseType)
            f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(c, value);
        return c;
    }

    public static T Asset<T>(string name) where T : Object => (T)Resources.Load(name, typeof(T));

    /// <summary>A mesh object with a renderer whose material has the given name and colour.</summary>
    public static GameObject Mesh(string name, Transform parent, string mesh, Color color, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = Obj(name, parent, x, y, z);
        g.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = mesh };
        g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Legacy Shaders/Diffuse")) { name = mesh + "Material", color = color };
        return g;
    }

    public static BoxCollider Box(GameObject g, Vector3 size, Vector3 center, bool trigger = false)
    {
        var c = g.AddComponent<BoxCollider>();
        c.size = size; c.center = center; c.isTrigger = trigger;
        return c;
    }
}
