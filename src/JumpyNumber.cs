/*
 * Counts a UILabel toward ResultValue in steps. Every TickTime seconds, Update moves the shown
 * value by a JumpyFactor share of the remaining gap, at least 1, and plays a clock sound for each
 * step.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class JumpyNumber : MonoBehaviour
{
    protected int mValue;
    protected float mTickDelta;
    protected UILabel mValueLab;

    public float TickTime = 0.1f;
    public float JumpyFactor = 0.2f;
    public string PrefixStr = string.Empty;
    public string SuffixStr = string.Empty;
    public int ResultValue;

    void Start()
    {
        mValueLab = GetComponent<UILabel>();
        // mValue starts at 0, so the label is written here only when the target is also 0;
        // otherwise Update writes it on the first step.
        if (ResultValue == mValue)
        {
            mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
        }
    }

    void Update()
    {
        mTickDelta += Time.deltaTime;
        if (mTickDelta > TickTime)
        {
            mTickDelta = 0;
            if (ResultValue != mValue)
            {
                int changeValueTemp = ResultValue - mValue;
                // Going from 0 to 100 with factor 0.2 gives steps of 20, then 16, shrinking to 1
                // near the target. The division on the next line supplies the sign, +1 or -1.
                int changeValue = Mathf.Max(1, (int)(Mathf.Abs(changeValueTemp) * JumpyFactor));
                changeValue *= (changeValueTemp / Mathf.Abs(changeValueTemp));
                mValue += changeValue;
                mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
                if (Common.IsPlaySoundEffect("Common:clock"))
                {
                    Common.PlaySoundEffect("Common:clock");
                }
            }
        }
    }

    /// <summary>
    /// Uses the label found in Start, so call it only after Start has run.
    /// </summary>
    public void SetCurValue(int v)
    {
        mValue = v;
        mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
    }
}
