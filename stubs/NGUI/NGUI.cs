// Stand-in for the NGUI UI library (not the real library): widgets hold their fields and sizes, nothing is drawn.
// The host's taps and drags go through UICamera, which sends OnPress/OnClick/OnDrag to the touched object as NGUI does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
    public void ParentHasChanged() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public override float alpha { get => color.a; set => color.a = value; } // a widget's alpha is its colour's
    public int depth;
    public int width = 100, height = 100;
    public Pivot pivot = Pivot.Center;
    public virtual Material material { get; set; }
    public virtual Texture mainTexture { get; set; }

    public void SetDimensions(int w, int h) { width = w; height = h; }
    public void MarkAsChanged() { }
    public virtual void MakePixelPerfect() { }

    // Centres of the left, top, right and bottom edges, in the space of relativeTo.
    public Vector3[] GetSides(Transform relativeTo)
    {
        float w = width / 2f, h = height / 2f;
        var local = new[] { new Vector3(-w, 0), new Vector3(0, h), new Vector3(w, 0), new Vector3(0, -h) };
        for (int i = 0; i < 4; i++)
        {
            Vector3 world = transform.TransformPoint(local[i]);
            local[i] = relativeTo != null ? relativeTo.InverseTransformPoint(world) : world;
        }
        return local;
    }
}

public class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISpriteData
{
    public int x, y, width, height;
    public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

// An atlas whose art is not shipped: every sprite name is a blank sprite of the default size.
public class UIAtlas : MonoBehaviour
{
    readonly Dictionary<string, UISpriteData> sprites = new Dictionary<string, UISpriteData>();
    public UISpriteData GetSprite(string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName)) return null;
        if (!sprites.TryGetValue(spriteName, out var d)) sprites[spriteName] = d = new UISpriteData { width = 100, height = 100 };
        return d;
    }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
    public UISpriteData GetAtlasSprite() => atlas != null ? atlas.GetSprite(spriteName) : null;
    public override void MakePixelPerfect()
    {
        var d = GetAtlasSprite();
        if (d != null) SetDimensions(d.width + d.paddingLeft + d.paddingRight, d.height + d.paddingTop + d.paddingBottom);
    }
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
    public bool autoResizeBoxCollider;
}

public class UITexture : UIBasicSprite
{
    public float aspectRatio = 1f;
    public override void MakePixelPerfect()
    {
        if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : UIRect
{
    public int depth, sortingOrder;
    public bool useSortingOrder;
    public string sortingLayerName;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public float height => baseClipRegion.w > 0 ? baseClipRegion.w : Screen.height;
    public void SetRect(float x, float y, float width, float height) => baseClipRegion = new Vector4(x, y, width, height);
}

public class UIScrollView : MonoBehaviour {}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
    public Side side = Side.Center;
    public Vector2 pixelOffset;
    public bool runOnlyOnce = true;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 768;
    public int activeHeight => manualHeight;
    // NGUI units per screen pixel.
    public float pixelSizeAdjustment => (float)manualHeight / Screen.height;
}

// A callback kept by a button: a delegate, or a method named on a target found by reflection.
public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (callback != null) { callback(); return; }
        if (target == null) return;
        var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null) throw new MissingMethodException(target.GetType().Name, methodName);
        m.Invoke(target, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray()) d.Execute();
    }
}

public class UIButtonColor : MonoBehaviour {}

public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    string normal;

    // The sprite shown when idle; it is the sprite of the button's own UISprite.
    public string normalSprite
    {
        get => normal;
        set { normal = value; var s = GetComponent<UISprite>(); if (s != null) s.spriteName = value; }
    }

    void OnClick()
    {
        if (!isEnabled || !enabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); } finally { current = null; }
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos, delta;
        public GameObject pressed;
    }

    public static UICamera current;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    public static Camera mainCamera
    {
        get
        {
            foreach (var c in FindObjectsOfType<UICamera>())
                if (c.gameObject.activeInHierarchy && c.GetComponent<Camera>() != null) return c.GetComponent<Camera>();
            return Camera.main;
        }
    }

    // Press and/or release the current touch on the object it pressed, as a touch moving onto it would.
    public void ProcessTouch(bool pressed, bool released)
    {
        var go = currentTouch.pressed;
        if (go == null) return;
        if (pressed) go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (released) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    static void Begin(GameObject go)
    {
        current = FindObjectOfType<UICamera>();
        currentTouch.pos = StubEngine.PointerPosition;
        currentTouch.delta = Vector2.zero;
        currentTouch.pressed = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
    }

    // Host: a tap on the object.
    public static void Tap(GameObject go)
    {
        Begin(go);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    // Host: press the object, move the touch by delta, release.
    public static void Drag(GameObject go, Vector2 delta)
    {
        Begin(go);
        currentTouch.delta = delta;
        currentTouch.pos += delta;
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    public static void MarkParentAsChanged(GameObject go)
    {
        foreach (var r in go.GetComponentsInChildren<UIRect>()) r.ParentHasChanged();
    }

    // A copy of the prefab (or a new empty object) under parent, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab = null)
    {
        var go = prefab != null ? UnityEngine.Object.Instantiate(prefab) : new GameObject();
        if (prefab != null) go.name = prefab.name;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        return go;
    }

    // The camera's view corners at the depth of the camera's z = 0 plane: bottom-left, top-left, top-right, bottom-right.
    public static Vector3[] GetWorldCorners(Camera cam)
    {
        float z = -cam.transform.position.z;
        return new[] { cam.ViewportToWorldPoint(new Vector3(0, 0, z)), cam.ViewportToWorldPoint(new Vector3(0, 1, z)),
            cam.ViewportToWorldPoint(new Vector3(1, 1, z)), cam.ViewportToWorldPoint(new Vector3(1, 0, z)) };
    }

    public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : go.GetComponentInParent<T>();

    public static void DestroyChildren(Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--) UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
    }
}
