// Stand-in for the WJ SDK's NGUI helpers (not the real library): finds the UI root, adds sprites; scroll moves are only logged.
using UnityEngine;

public static class WJNGUITools
{
    // The first UI root whose object is active.
    public static UIRoot GetActiveUIRoot()
    {
        foreach (var r in Object.FindObjectsOfType<UIRoot>())
            if (r.gameObject.activeInHierarchy) return r;
        return null;
    }

    // A new child object under parent holding a sprite of the atlas.
    public static UISprite AddSprite(GameObject parent, UIAtlas atlas, string spriteName, int depth)
    {
        var go = new GameObject("Sprite");
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        var sprite = go.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.depth = depth;
        return sprite;
    }

    // Nothing is laid out in the stand-in, so there is no content extent to scroll over.
    public static void MoveScrollView(UIScrollView scrollView, float offset, float duration) =>
        StubEngine.Print("[sdk] MoveScrollView(" + (scrollView ? scrollView.name : "null") + ", " + offset + ", " + duration + ")");

    public static void ScrollViewAutoScroll(UIScrollView scrollView, float duration, float delay) =>
        StubEngine.Print("[sdk] ScrollViewAutoScroll(" + (scrollView ? scrollView.name : "null") + ", " + duration + ", " + delay + ")");
}
