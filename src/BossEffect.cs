/*
 * Each time the object is enabled, it plays the menu-in sound and schedules Finish after duration
 * seconds. Finish deactivates the object, then runs the callback set by SetFinishCallBack, if
 * there is one. ChangeBoss swaps the sprite of the child "boss" and resizes it pixel-perfect.
 */
using System;
using UnityEngine;

// 坏蛋登场动画：显示对应的坏蛋头像，播放完后回调并隐藏
public class BossEffect : MonoBehaviour
{
    public float duration = 2f;
    Action mFinishCallBack;

    public void SetFinishCallBack(Action callBack)
    {
        mFinishCallBack = callBack;
    }

    public void ChangeBoss(int bossNo)
    {
        UISprite sp = CandyUtils.FindGameObject(gameObject, "boss").GetComponent<UISprite>();
        sp.spriteName = "boss" + bossNo;
        sp.MakePixelPerfect();
    }

    void OnEnable()
    {
        Common.PlaySoundEffect("Common:menu_in");
        Invoke("Finish", duration);
    }

    void Finish()
    {
        gameObject.SetActive(false);
        if (mFinishCallBack != null)
            mFinishCallBack();
    }
}
