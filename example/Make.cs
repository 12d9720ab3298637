/*
 * Creates the blank building blocks that the example scenes and assets are made of: named sprites
 * and clips, named ScriptableObject instances, and GameObjects carrying a component, text, image,
 * button, slider or 2D box collider. Every object helper goes through obj(), so parent, local
 * position and active state are set in one place.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// builds objects as the inspector holds them; art and sound are blank named placeholders
public static class Make
{
    public static Sprite sprite(string name) => new Sprite { name = name };
    public static AudioClip clip(string name) => new AudioClip { name = name };

    public static T asset<T>(string name) where T : ScriptableObject
    {
        T created = ScriptableObject.CreateInstance<T>();
        created.name = name;
        return created;
    }

    public static GameObject obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so x and y become the position relative to the parent. A
        // null parent leaves the object at the scene root.
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    public static T add<T>(string name, GameObject parent, bool active = true) where T : Component => obj(name, parent, active).AddComponent<T>();

    public static Text text(string name, GameObject parent, string value = "")
    {
        Text t = add<Text>(name, parent);
        t.text = value;
        return t;
    }

    public static Image image(string name, GameObject parent, Sprite sprite = null, bool active = true)
    {
        Image i = add<Image>(name, parent, active);
        i.sprite = sprite;
        return i;
    }

    public static Button button(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button b = add<Button>(name, parent);
        // Listeners are added in argument order, so they run in that order on a click.
        foreach (UnityAction call in onClick) b.onClick.AddListener(call);
        return b;
    }

    public static Slider slider(string name, GameObject parent, float max, UnityAction<Slider> changed = null)
    {
        Slider s = add<Slider>(name, parent);
        s.maxValue = max;
        // The listener ignores the new value and passes the slider itself to the callback.
        if (changed != null) s.onValueChanged.AddListener(value => changed(s));
        return s;
    }

    public static BoxCollider2D box(GameObject go, float width, float height, bool isTrigger)
    {
        BoxCollider2D c = go.AddComponent<BoxCollider2D>();
        c.size = new Vector2(width, height);
        // The box sits half a unit above the pivot, so a box 0.8 high spans 0.1 to 0.9 in local y.
        c.offset = new Vector2(0, 0.5f);
        c.isTrigger = isTrigger;
        return c;
    }
}
