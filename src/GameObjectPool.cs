using System.Collections.Generic;
using UnityEngine;

// Spare copies of its prefabs: GetGameObject reuses a recycled copy of that prefab or makes a new one; RecycleGameObject hides one and keeps it.
public class GameObjectPool : MonoBehaviour
{
    public List<GameObject> prefabs = new List<GameObject>();

    private readonly Dictionary<int, Stack<GameObject>> mFree = new Dictionary<int, Stack<GameObject>>();

    public GameObject GetGameObject(int type)
    {
        Stack<GameObject> stack;
        if (mFree.TryGetValue(type, out stack))
        {
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                if (go)
                {
                    go.SetActive(true);
                    return go;
                }
            }
        }
        return Instantiate(prefabs[type], transform);
    }

    public void RecycleGameObject(int type, GameObject go)
    {
        Stack<GameObject> stack;
        if (!mFree.TryGetValue(type, out stack))
        {
            stack = new Stack<GameObject>();
            mFree[type] = stack;
        }
        if (stack.Contains(go))
        {
            return;
        }
        go.SetActive(false);
        go.transform.SetParent(transform, false);
        stack.Push(go);
    }
}
