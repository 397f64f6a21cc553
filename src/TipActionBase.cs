/*
 * Holds shared tip settings and sequences: PlayTip waits startDelay and calls the subclass's
 * MainAction; StopTip kills whichever sequences exist.
 */
using UnityEngine;
using DG.Tweening;


public class TipActionBase : MonoBehaviour
{
	void Start ()
    {
	
	}

    // 动画周期
    public float duration = 0.5f;
    // 动画开始延时
    public float startDelay = 0;
    // 重复次数
    public int tipCount = 3;
    // 单次动作间隔
    public float restartDelay = 3;
    // 是否永久循环
    public bool repeatForver = true;

    // 播放序列
    protected Sequence s;
    /// <summary>
    /// s2 holds the current MainAction pass and s3 the restartDelay wait before the next.
    /// </summary>
    protected Sequence s2;
    protected Sequence s3;


    protected virtual void StartAction()
    {
        s = DOTween.Sequence();
        s.AppendInterval(startDelay);
        s.OnComplete(() =>
        {
            MainAction();
        });
    }

    protected virtual void MainAction()
    {
        
    }

    public virtual void PlayTip()
    {
        StartAction();
    }

    /// <summary>
    /// Each field is checked because a sequence may not have been created yet or may already be
    /// cleared.
    /// </summary>
    public virtual void StopTip()
    {
        if (s != null)
            s.Kill();
        if (s2 != null)
            s2.Kill();
        if (s3 != null)
            s3.Kill();

    }
}
