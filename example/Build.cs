// Stand-in for the Unity editor's scene and prefab authoring: small helpers the scene builders use to
// create GameObjects with their components, texts, images and buttons.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Node(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    public static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    public static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Img(string name, GameObject parent, Sprite sprite = null)
    {
        Image i = Add<Image>(name, parent);
        i.sprite = sprite;
        return i;
    }

    public static Button Btn(string name, GameObject parent, Action onClick)
    {
        GameObject go = Node(name, parent, typeof(Image));
        Button b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static InputField Field(string name, GameObject parent)
    {
        return Add<InputField>(name, parent);
    }

    /// <summary>Deactivates the object (as an unticked box in the scene file) and returns it.</summary>
    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>A placeholder picture by name (the scenes' art is not part of the scripts).</summary>
    public static Sprite Spr(string name)
    {
        return new Sprite { name = name };
    }
}
