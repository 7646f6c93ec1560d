using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor does when it saves a scene: objects, their components and their wiring.
/// </summary>
static class Build
{
    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        if (!active) g.SetActive(false);
        return g;
    }

    public static Sprite Spr(string path)
    {
        return path == null ? null : Resources.Load<Sprite>("Textures/Game/" + path);
    }

    /// <summary>An object showing the sprite Textures/Game/PATH, named after its last part unless named.</summary>
    public static Image Img(GameObject parent, string sprite, string name = null, bool active = true)
    {
        Image img = Go(name ?? System.IO.Path.GetFileName(sprite), parent, active).AddComponent<Image>();
        img.sprite = Spr(sprite);
        return img;
    }

    public static Button Btn(GameObject g, UnityAction onTap, bool enabled = true)
    {
        Button b = g.AddComponent<Button>();
        if (onTap != null) b.onClick.AddListener(onTap);
        b.enabled = enabled;
        return b;
    }

    public static Button Btn(Component c, UnityAction onTap, bool enabled = true)
    {
        return Btn(c.gameObject, onTap, enabled);
    }

    /// <summary>A tween whose end the scene wires to onEnd; it waits disabled unless told otherwise.</summary>
    public static T Tween<T>(GameObject g, UnityAction onEnd, float duration, bool enabled = false) where T : uTools.Tweener
    {
        T t = g.AddComponent<T>();
        t.duration = duration;
        if (onEnd != null) t.onFinished.AddListener(onEnd);
        t.enabled = enabled;
        return t;
    }

    /// <summary>A popup panel: Window (open tween, BtnClose) and Mask, both hidden until it opens.</summary>
    public static PopupMgr Popup(string name, GameObject parent, out GameObject window)
    {
        GameObject panel = Go(name, parent);
        PopupMgr popup = panel.AddComponent<PopupMgr>();
        window = Go("Window", panel);
        uTools.TweenScale scale = Tween<uTools.TweenScale>(window, popup.PopupTweenEnd, 0.25f);
        scale.from = new Vector3(0f, 0f, 1f);
        Btn(Go("BtnClose", window), popup.OnCloseButton);
        popup.gWindow = window;
        popup.gMask = Go("Mask", panel);
        window.SetActive(false);
        popup.gMask.SetActive(false);
        return popup;
    }

    /// <summary>A close-up with one child per compartment (Drawer, Shelf).</summary>
    public static Image Compartments(GameObject parent, string name, string sprite, int count)
    {
        Image img = Img(parent, sprite, name);
        for (int i = 1; i <= count; i++) Go(name + i, img.gameObject);
        return img;
    }
}
