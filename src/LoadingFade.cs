/*
 * Contract for scene-change fades: LoadingScene calls Init in Awake, FadeIn before loading and
 * FadeOut after.
 */
using UnityEngine;

public abstract class LoadingFade : MonoBehaviour
{
    public abstract void Init();

    public abstract void FadeIn(ED_Void callback);

    public abstract void FadeOut(ED_Void callback);
}
