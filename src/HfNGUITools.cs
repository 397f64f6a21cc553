/*
 * Helpers for NGUI widgets and colliders: hit-testing a world point against a widget's rectangle,
 * against a widget's descendants, or against a sprite's atlas pixels; swapping sprites; setting
 * depth; offsetting anchors on wide screens; and toggling colliders. The hit tests convert the
 * world point into the widget's local space and compare it with GetSides, which gives left, top,
 * right and bottom.
 */
using UnityEngine;

public class HfNGUITools
{
    public HfNGUITools() { }

    //判断指定UIWidget是否包含某个游戏界面点.NGUI->Font的anchor设为left.
    public static bool UIWidghtOverlapPoint(GameObject target, Vector3 worldPoint)
    {
        // A target without a UIWidget is treated as not containing the point.
        UIWidget widget = target.GetComponent<UIWidget>();

        if (widget)
        {
            // Both the sides and the point are in the widget's local space, so rotation and scale
            // of the widget do not skew the test.
            Vector3[] corners = widget.GetSides(widget.transform);
            Vector3 point = widget.transform.InverseTransformPoint(worldPoint);

            if (point.x >= corners[0].x && point.x <= corners[2].x && point.y >= corners[3].y && point.y <= corners[1].y)
            {
                return true;
            }
        }
        return false;
    }

    //判断指定UIWidget的所有子节点是否包含某个游戏界面点.NGUI->Font的anchor设为left.
    public static bool UIWidghtOverlapPointRecursively(GameObject target, Vector3 worldPoint)
    {
        if (UIWidghtOverlapPoint(target, worldPoint))
        {
            return true;
        }

        Transform parentTransform = target.transform;
        // This array includes the target's own transform, which is skipped below; each descendant
        // is then tested with its own recursive call.
        Transform[] transformArray = parentTransform.GetComponentsInChildren<Transform>();
        foreach (Transform tf in transformArray)
        {
            if (tf != parentTransform)
            {
                if (UIWidghtOverlapPointRecursively(tf.gameObject, worldPoint))
                {
                    return true;
                }
            }
        }
        return false;
    }

    //判断世界坐标点是否是UISprite的透明区域.纹理模式为TrueColor/TrueColor with Alpha/Advanced.
    public static bool IsTransparentPixelUISpriteAtPoint(UISprite sprite, Vector3 worldPoint, float alphaValue = 0.1f)
    {
        Vector3[] corners = sprite.GetSides(sprite.transform);
        UISpriteData uspriteData = sprite.GetAtlasSprite();
        Vector3 point = sprite.transform.InverseTransformPoint(worldPoint);

        // Atlas pixels are mapped to widget units, padding included; a 100-pixel sprite with 10
        // pixels of padding on each side, drawn 240 wide, gives a ratio of 2, so each padding side
        // is 20 units.
        float widthRatio = (float)sprite.width / (uspriteData.width + uspriteData.paddingLeft + uspriteData.paddingRight);
        float heightRatio = (float)sprite.height / (uspriteData.height + uspriteData.paddingTop + uspriteData.paddingBottom);

        // Points in the padding or outside the sprite are reported as transparent.
        if (point.x >= corners[0].x + uspriteData.paddingLeft * widthRatio &&
           point.x <= corners[2].x - uspriteData.paddingRight * widthRatio &&
           point.y >= corners[3].y + uspriteData.paddingBottom * heightRatio &&
           point.y <= corners[1].y - uspriteData.paddingTop * heightRatio)
        {
            //注:不支持 foldout Advanced选项.
            //首行从0开始,最左上角开始为起点,右为x正方向,下为y正方向#NGUI3.
            int pixelPosX = (int)(((point.x - (corners[0].x + uspriteData.paddingLeft * widthRatio)) /
                (sprite.width - uspriteData.paddingLeft * widthRatio - uspriteData.paddingRight * widthRatio)) * uspriteData.width);
            // Y is measured down from the top edge, matching atlas data whose origin is the
            // top-left corner.
            int pixelPosY = (int)(-1 * ((point.y - (corners[1].y - uspriteData.paddingTop * heightRatio))) /
                (sprite.height - uspriteData.paddingTop * heightRatio - uspriteData.paddingBottom * heightRatio) * uspriteData.height);
            Texture2D texture2D = sprite.mainTexture as Texture2D;
            // GetPixel counts rows from the bottom, so the atlas row is flipped against the
            // texture height.
            if (texture2D.GetPixel(uspriteData.x + pixelPosX, texture2D.height - (uspriteData.y + pixelPosY)).a < alphaValue)
            {
                return true;//透明
            }
        }
        else
        {
            return true;//精灵范围外
        }
        return false;//非透明区域
    }

    //设置UISprite
    public static void ChangeUISprite(UISprite target, string newSpriteName, bool isKeepCurrentScale = true, UIAtlas newAtlas = null)
    {

        if (newAtlas != null)
        {
            target.atlas = newAtlas;
        }

        target.spriteName = newSpriteName;
        // MakePixelPerfect resets the size and scale to the new sprite's pixel size; the scale is
        // put back afterwards so only the dimensions change.
        if (isKeepCurrentScale)
        {
            Vector3 originalScale = target.transform.localScale;
            target.MakePixelPerfect();
            target.transform.localScale = originalScale;
        }
        else
        {
            target.MakePixelPerfect();
        }
    }

    //设置UIWidget层级
    public static void SetUIWidgetDepthRecursively(GameObject target, int depth)
    {
        // Every widget under the target gets the same depth; ParentHasChanged makes NGUI pick up
        // the change.
        UIWidget[] wArray = target.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget ui in wArray)
        {
            ui.depth = depth;
            ui.ParentHasChanged();
        }
    }

    //设置UIAnchor关于安全区域的偏移值
    public static void SetUIAnchorInSafeArea(UIAnchor anchor)
    {
        float multiple = 1f * Screen.width / Screen.height;
        float multipleMax = 2f;
        // Only screens wider than 2:1 are adjusted; at 2400x1000 the ratio is 2.4, the safe width
        // is 2000 and each side anchor moves 200 pixels inward.
        if (multiple > multipleMax)
        {
            float safeWidth = Screen.height * multipleMax;
            float marginValue = Screen.width - safeWidth;
            if (anchor.side == UIAnchor.Side.TopLeft || anchor.side == UIAnchor.Side.Left || anchor.side == UIAnchor.Side.BottomLeft)
            {
                // The offset is added to the existing one, so calling this twice on the same
                // anchor shifts it twice; centre, top and bottom anchors are not moved.
                anchor.pixelOffset += new Vector2(marginValue / 2, 0);
            }
            else if (anchor.side == UIAnchor.Side.TopRight || anchor.side == UIAnchor.Side.Right || anchor.side == UIAnchor.Side.BottomRight)
            {
                anchor.pixelOffset += new Vector2(-marginValue / 2, 0);
            }
        }
    }

    //设置物理单元碰撞器可用状态
    public static void SetColliderEnabledRecursively(GameObject target, bool value)
    {
        // Both 3D and 2D colliders are switched; GetComponentsInChildren without arguments skips
        // inactive children, so their colliders are left as they are.
        Collider[] cArray = target.GetComponentsInChildren<Collider>();
        foreach (Collider c in cArray)
        {
            c.enabled = value;
        }

        Collider2D[] cArray2d = target.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c2 in cArray2d)
        {
            c2.enabled = value;
        }
    }
}
