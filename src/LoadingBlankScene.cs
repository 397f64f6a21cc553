/*
 * Frees unused assets and forces a garbage collection as soon as this intermediate scene wakes.
 */
using System;
using UnityEngine;

public class LoadingBlankScene : MonoBehaviour
{
    private void Awake()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
