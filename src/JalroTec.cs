/*
 * Static helpers: name-based lookups through the active scene's hierarchy, number extraction from
 * text, random picks, texture reading and pixel counting, and resampling a polyline at even
 * spacing. The recursive searches share one pattern: a public method creates a list, and a private
 * ref overload walks every descendant depth first, adding matches in the order the walk reaches
 * them. No method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JalroTec
{
    /// <summary>
    /// All root names are checked before any descent, so a root called name wins over a deeper
    /// object with the same name. After that, each root is searched depth first in scene order and
    /// the first match is returned, or null if none.
    /// </summary>
    public static Transform Find(string name)
    {
        Transform trans = null;
        List<Transform> roots = GetRoots();
        foreach (Transform t in roots)
        {
            if (t.name == name)
            {
                trans = t;
                return trans;
            }
        }
        foreach (Transform t in roots)
        {
            trans = GetChildByNameRecursively(t, name);
            if (trans != null)
            {
                return trans;
            }
        }
        return null;
    }

    public static Transform GetRootByName(string name)
    {
        GameObject[] roots = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
        foreach (GameObject t in roots)
        {
            if (t.transform.name == name)
            {
                return t.transform;
            }
        }
        return null;
    }

    public static List<Transform> GetRoots()
    {
        List<Transform> trans = new List<Transform>();
        GameObject[] roots = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
        foreach (GameObject o in roots)
        {
            trans.Add(o.transform);
        }
        return trans;
    }

    /// <summary>
    /// Looks at direct children only and returns the first match in child order, or null.
    /// </summary>
    public static Transform GetChildByName(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Depth first, pre-order: a child is tested before its own children, and one child's whole
    /// subtree is searched before the next sibling.
    /// </summary>
    public static Transform GetChildByNameRecursively(Transform parent, string name)
    {
        Transform trans = parent;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform tmp = GetChildByNameRecursively(child, name);
            if (tmp != null)
            {
                return tmp;
            }
        }
        return null;
    }

    public static List<Transform> GetChildren(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            children.Add(child);
        }
        return children;
    }

    public static List<Transform> GetChildrenByName(Transform parent, string name)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                children.Add(child);
            }
        }
        return children;
    }

    public static List<Transform> GetChildrenByNameRecursively(Transform parent, string name)
    {
        List<Transform> children = new List<Transform>();
        GetChildrenByNameRecursively(parent, name, ref children);
        return children;
    }

    /// <summary>
    /// Every descendant is visited, including those under a match, so nested objects with the same
    /// name are all collected.
    /// </summary>
    private static void GetChildrenByNameRecursively(Transform parent, string name, ref List<Transform> children)
    {
        Transform trans = parent;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child.name == name)
            {
                children.Add(child);
            }
            GetChildrenByNameRecursively(child, name, ref children);
        }
    }

    public static List<Transform> GetChildrenByNameContains(Transform parent, string containsString)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.Contains(containsString))
            {
                children.Add(child);
            }
        }
        return children;
    }

    public static List<Transform> GetChildrenByNameContainsRecursively(Transform parent, string containsString)
    {
        List<Transform> children = new List<Transform>();
        GetChildrenByNameContainsRecursively(parent, containsString, ref children);
        return children;
    }

    private static void GetChildrenByNameContainsRecursively(Transform parent, string containsString, ref List<Transform> children)
    {
        Transform trans = parent;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child.name.Contains(containsString))
            {
                children.Add(child);
            }
            GetChildrenByNameContainsRecursively(child, containsString, ref children);
        }
    }

    public static List<Transform> GetChildrenByNameStartsWith(Transform parent, string startName)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.StartsWith(startName))
            {
                children.Add(child);
            }
        }
        return children;
    }

    public static List<Transform> GetChildrenByNameStartsWithRecursively(Transform parent, string startName)
    {
        List<Transform> children = new List<Transform>();
        GetChildrenByNameStartsWithRecursively(parent, startName, ref children);
        return children;
    }

    private static void GetChildrenByNameStartsWithRecursively(Transform parent, string startName, ref List<Transform> children)
    {
        Transform trans = parent;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child.name.StartsWith(startName))
            {
                children.Add(child);
            }
            GetChildrenByNameStartsWithRecursively(child, startName, ref children);
        }
    }

    public static decimal GetNumberDecimalFromString(string str)
    {
        decimal result = 0;
        if (str != null && str != string.Empty)
        {
            // The character class keeps only digits, dots and minus signs, so "x12y" becomes "12".
            // The pattern check then rejects strings with more than one dot or a minus that is not
            // at the start, such as "1-2", which leaves the result at 0.
            string newStr = System.Text.RegularExpressions.Regex.Replace(str, @"[^\d.\d-]", "");
            if (System.Text.RegularExpressions.Regex.IsMatch(newStr, @"^[+-]?\d*[.]?\d*$"))
            {
                // A failed parse, including the empty string left when nothing survives stripping,
                // leaves result at 0.
                decimal.TryParse(newStr, out result);
            }
        }
        return result;
    }

    public static int GetNumberIntFromString(string str)
    {
        int result = 0;
        if (str != null && str != string.Empty)
        {
            string newStr = System.Text.RegularExpressions.Regex.Replace(str, @"[^\d.\d-]", "");
            if (System.Text.RegularExpressions.Regex.IsMatch(newStr, @"^[+-]?\d*[.]?\d*$"))
            {
                // Digits after the first dot are dropped, not rounded: "3.75 kg" strips to "3.75"
                // and yields 3.
                int.TryParse(newStr.Split('.')[0], out result);
            }
        }
        return result;
    }

    // 随机抽取amount个不重复元素的集合
    public static List<T> GetRandomListFromList<T>(List<T> originalList, int amount)
    {
        List<T> randomList = new List<T>();
        GetRandomListFromList<T>(originalList, ref randomList, amount);
        return randomList;
    }

    /// <summary>
    /// Each call copies the list, takes one random element and recurses on the copy without it, so
    /// no position is picked twice. A value can still come out twice if the source holds it twice.
    /// When amount exceeds the count, every element is returned in random order.
    /// </summary>
    private static void GetRandomListFromList<T>(List<T> originalList, ref List<T> randomList, int amount)
    {
        if (amount <= 0 || originalList.Count == 0)
        {
            return;
        }
        List<T> tmpList = new List<T>(originalList);
        int index = UnityEngine.Random.Range(0, tmpList.Count);
        randomList.Add(tmpList[index]);
        if (randomList.Count < amount)
        {
            tmpList.RemoveAt(index);
            GetRandomListFromList<T>(tmpList, ref randomList, amount);
        }
    }

    public static bool RandomProbability(int numerator, int denominator)
    {
        // The integer overload returns 0 to denominator - 1, so the chance is
        // numerator/denominator; for example, 1 and 4 give 25%.
        int result = UnityEngine.Random.Range(0, denominator);
        if (result < numerator)
        {
            return true;
        }
        return false;
    }

    public static Texture2D CreateTexture2DByRenderTexture(RenderTexture rt)
    {
        Texture2D tex2d = new Texture2D(rt.width, rt.height);
        RenderTexture oldRT = RenderTexture.active;
        // ReadPixels reads from the active render texture, so rt is made active for the read and
        // the previous one is restored afterwards.
        RenderTexture.active = rt;
        tex2d.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
        RenderTexture.active = oldRT;
        return tex2d;
    }

    /// <summary>
    /// Counts pixels whose alpha is at or below the threshold and divides by width times height;
    /// 2500 such pixels in a 100x100 texture give 0.25. GetPixels needs a readable texture.
    /// </summary>
    public static float CalculateTexture2DTransparentPixelRatio(Texture2D tex, float alphaLessEqual = 0)
    {
        Color[] colors = tex.GetPixels();
        float total = tex.width * tex.height;
        int current = 0;
        for (int i = 0; i < colors.Length; i++)
        {
            if (colors[i].a <= alphaLessEqual)
            {
                current += 1;
            }
        }
        return current / total;
    }

    /// <summary>
    /// Walks the path segment by segment, placing a point every spacing units of arc length.
    /// moveDistance carries how far into the next segment its first point lies, which keeps the
    /// spacing even across corners. With spacing 4 on (0,0,0)-&gt;(10,0,0)-&gt;(10,5,0), the first
    /// segment gives x = 0, 4, 8 and leaves moveDistance at 2; the second gives (10,2,0), 12 units
    /// along the path.
    /// </summary>
    public static List<Vector3> LerpPath(List<Vector3> path, float spacing)
    {
        List<Vector3> effectPath = new List<Vector3>();
        float moveDistance = 0;
        for (int i = 0; i < path.Count - 1; i++)
        {
            Vector3 from = path[i];
            Vector3 to = path[i + 1];
            Vector3 segment = to - from;
            float distance = segment.magnitude;
            // A zero-length segment adds nothing and keeps moveDistance for the next segment.
            if (distance == 0)
            {
                continue;
            }

            // This is negative when the carried offset passes the segment's end. With offset 3 on
            // a segment of 2 it is -1, so no points are added, and Mathf.Repeat(-1, 4) makes the
            // next offset 4 - 3 = 1.
            int pieceCount = Mathf.FloorToInt((distance - moveDistance) / spacing);
            for (int pieceIndex = 0; pieceIndex <= pieceCount; pieceIndex++)
            {
                // After an exact fit, such as 8 units at spacing 4, the carried offset becomes
                // spacing itself, so the shared corner point is not added twice.
                float ratio = (moveDistance + spacing * pieceIndex) / distance;
                effectPath.Add(Vector3.Lerp(from, to, ratio));
            }
            //下一个线段的移动距离
            moveDistance = spacing - Mathf.Repeat(distance - moveDistance, spacing);
        }
        // The last path point is included only when it falls exactly on a spacing step.
        return effectPath;
    }
}
