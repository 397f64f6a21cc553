/*
 * When the object is enabled it plays the "Common:win" sound, then after duration seconds calls
 * the finish callback if one was set.
 */
using System;
using UnityEngine;

// 胜利动画：显示后播放音效，播放完回调
public class SuccessEffect : MonoBehaviour
{
    public float duration = 2f;
    Action mFinishCallBack;

    public void SetFinishCallBack(Action callBack)
    {
        mFinishCallBack = callBack;
    }

    void OnEnable()
    {
        Common.PlaySoundEffect("Common:win");
        Invoke("Finish", duration);
    }

    void Finish()
    {
        if (mFinishCallBack != null)
            mFinishCallBack();
    }
}
