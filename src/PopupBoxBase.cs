/*
 * Plays a popup's show and hide. Show remembers the mode and the first scale, starts from zero
 * scale (and zero alpha in the alpha mode) unless the Animator mode is used, and runs a DOTween
 * sequence: optional delay, OnBeginShow, the tween, then OnShowedOver and the callback. Hide
 * reverses it with the mode saved by Show. PopupCount goes up once when a popup is shown and down
 * once when it hides or is destroyed while shown.
 */
using DG.Tweening;
using UnityEngine;

// Base of popups: shows and hides itself with its animator or a scale tween, counts the popups open, tells subclasses each step.
public class PopupBoxBase : MonoBehaviour
{
    public enum PopupMode
    {
        PopupByAnimation,       // the popup's Animator plays its own in and out clips
        ScaleOutback,
        ScaleOutbackWithAlpha,
    }

    private const float ANIMATION_TIME = 0.5f;
    private const float SHOW_TIME = 0.3f;
    private const float HIDE_TIME = 0.2f;

    /// <summary>
    /// Shared by all popups; checking mIsShowed makes Show and Hide change it at most once per
    /// popup.
    /// </summary>
    public static int PopupCount = 0;

    protected bool mIsShowed;
    private PopupMode mMode;
    private Vector3 mShowScale = Vector3.one;
    /// <summary>
    /// The scale is saved on the first Show only, so a popup shown again while still shrunk does
    /// not take zero as its size.
    /// </summary>
    private bool mIsScaleSaved;

    void Awake()
    {
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        // A popup destroyed while shown still takes itself off the count.
        if (mIsShowed)
        {
            PopupCount--;
        }
    }

    protected virtual void SuperAwake()
    {
    }

    protected virtual void SuperStart()
    {
    }

    protected virtual void OnBeginShow()
    {
    }

    protected virtual void OnShowedOver()
    {
    }

    protected virtual void OnHidedOver()
    {
    }

    public void Show(ED_Void onShowed, PopupMode mode)
    {
        Show(0f, onShowed, mode);
    }

    public void Show(float delay, ED_Void onShowed, PopupMode mode)
    {
        if (!mIsShowed)
        {
            mIsShowed = true;
            PopupCount++;
        }
        if (!mIsScaleSaved)
        {
            mIsScaleSaved = true;
            mShowScale = transform.localScale;
        }
        mMode = mode;
        gameObject.SetActive(true);
        if (mode != PopupMode.PopupByAnimation)
        {
            transform.localScale = Vector3.zero;
            SetAlpha(mode == PopupMode.ScaleOutbackWithAlpha ? 0f : 1f);
        }

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(delay);
        // The this checks skip the callbacks when the popup was destroyed before the sequence got
        // there.
        seq.AppendCallback(() => { if (this) OnBeginShow(); });
        if (mode == PopupMode.PopupByAnimation)
        {
            // In Animator mode the sequence only waits 0.5 seconds for the clip.
            seq.AppendInterval(ANIMATION_TIME);
        }
        else
        {
            seq.Append(transform.DOScale(mShowScale, SHOW_TIME).SetEase(Ease.OutBack));
            if (mode == PopupMode.ScaleOutbackWithAlpha)
            {
                // Alpha goes to 1 together with the scale, both over 0.3 seconds.
                seq.Join(DOTween.To(GetAlpha, SetAlpha, 1f, SHOW_TIME));
            }
        }
        seq.AppendCallback(() =>
        {
            if (!this) return;
            OnShowedOver();
            if (onShowed != null) onShowed();
        });
    }

    // Hides the popup the way it was shown, then calls onHided and, when asked, destroys it.
    public void Hide(ED_Void onHided, bool destroyOnHided)
    {
        Sequence seq = DOTween.Sequence();
        // Uses the mode of the last Show; before any Show it is PopupByAnimation, the enum's
        // default value.
        if (mMode == PopupMode.PopupByAnimation)
        {
            seq.AppendInterval(ANIMATION_TIME);
        }
        else
        {
            seq.Append(transform.DOScale(Vector3.zero, HIDE_TIME).SetEase(Ease.InBack));
            if (mMode == PopupMode.ScaleOutbackWithAlpha)
            {
                seq.Join(DOTween.To(GetAlpha, SetAlpha, 0f, HIDE_TIME));
            }
        }
        seq.AppendCallback(() =>
        {
            if (!this) return;
            if (mIsShowed)
            {
                mIsShowed = false;
                PopupCount--;
            }
            OnHidedOver();
            if (onHided != null) onHided();
            if (destroyOnHided && this) Destroy(gameObject);
        });
    }

    private float GetAlpha()
    {
        UIPanel panel = GetComponent<UIPanel>();
        // Without a UIPanel the alpha reads as 1, and setting it does nothing.
        return panel ? panel.alpha : 1f;
    }

    private void SetAlpha(float alpha)
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel) panel.alpha = alpha;
    }
}
