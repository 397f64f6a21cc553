/*
 * Plays looping attention cues with DOTween: a scale pulse on any GameObject, a fade-and-slide or
 * blink on NGUI widgets, and a half-transparent mask on a SpriteRenderer. Each cue is tagged with
 * a string id built from the target's hash code plus a suffix, and its Stop/Hide method kills that
 * id. Each Show method first calls its own Stop/Hide, so calling Show again restarts the cue
 * cleanly. The outer sequence waits startDelay and then builds the inner sequence, which has the
 * same id, so a single kill removes both whether or not the delay has ended.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class HfHintTools
{
    public HfHintTools() { }

    public static void ShowScaleHint(GameObject target, float scaleRatio = 0.05f, float startDelay = 5, //鼠标移动等操作情况下的等待时间.
            bool isLoops = true , float restartDelay = 5 , //执行完成后的等待时间.
            bool restart = true)
    {
        if (target == null)
            return;

        // With restart false, a cue that is still waiting or playing under this id is left alone,
        // and the call does nothing.
        if (!restart)
        {
            if (DOTween.IsTweening(target.GetHashCode() + "ScaleHint"))
            {
                return;
            }
        }

        // Stopping first restores and clears any scale saved by an earlier pulse, so the scale
        // recorded below is the resting scale and not a mid-pulse one.
        StopScaleHint(target);
        if (!DataManagerShortcuts.ContainsUserData(target,"[OriginalScale]"))
        {
            DataManagerShortcuts.SaveUserData(target, "[OriginalScale]" , target.transform.localScale);
        }

        // Every step scales from this saved value rather than the live one, so the pulse always
        // comes back to the exact resting size.
        Vector3 savedScale =(Vector3)DataManagerShortcuts.GetUserData(target, "[OriginalScale]");

        Sequence s1 = DOTween.Sequence();
        s1.AppendInterval(startDelay).AppendCallback(() =>
        {
            Sequence s = DOTween.Sequence();
            // Three cycles of up, down and back, 0.4 s each, 1.2 s in all; with scaleRatio 0.05
            // and a scale of 1, each cycle goes 1.05, 0.95, 1.
            s.Append(target.transform.DOScale(savedScale * (1 + scaleRatio), 0.1f))
            .Append(target.transform.DOScale(savedScale * (1 - scaleRatio), 0.2f))
            .Append(target.transform.DOScale(savedScale * 1, 0.1f))
            .Append(target.transform.DOScale(savedScale * (1 + scaleRatio), 0.1f))
            .Append(target.transform.DOScale(savedScale * (1 - scaleRatio), 0.2f))
            .Append(target.transform.DOScale(savedScale * 1, 0.1f))
            .Append(target.transform.DOScale(savedScale * (1 + scaleRatio), 0.1f))
            .Append(target.transform.DOScale(savedScale * (1 - scaleRatio), 0.2f))
            .Append(target.transform.DOScale(savedScale * 1, 0.1f)).AppendCallback(delegate ()
            {
                // A one-shot pulse drops its saved scale here, since nothing will restore it
                // later; a looping pulse keeps it for StopScaleHint.
                if (!isLoops)
                {
                    DataManagerShortcuts.RemoveUserData(target, "[OriginalScale]");
                }
            })
            .AppendInterval(restartDelay)// wait restart
            .SetId(target.GetHashCode() + "ScaleHint");
            // SetLoops(-1) repeats the whole inner sequence without end, including the trailing
            // restartDelay wait.
            if (isLoops)
            {
                s.SetLoops(-1);
            }
        });
        s1.SetId(target.GetHashCode() + "ScaleHint");
    }
    public static void StopScaleHint(GameObject target)
    {
        if (target == null)
            return;

        // Killing by id also stops the inner sequence if it has started, because both share the
        // id.
        DOTween.Kill(target.GetHashCode()+ "ScaleHint");
        if (DataManagerShortcuts.ContainsUserData(target, "[OriginalScale]"))
        {
            // The saved scale is written back before it is removed, so a pulse stopped mid-step
            // does not leave the object resized.
            target.transform.localScale = (Vector3)DataManagerShortcuts.GetUserData(target, "[OriginalScale]");
            DataManagerShortcuts.RemoveUserData(target , "[OriginalScale]");
        }
    }

    public static void ShowMoveHint(UIWidget target, Vector3 startPosition, Vector3 endPosition , 
        float startDelay = 5 , bool isLoops = true, float restartDelay = 5 ,//执行完成后的等待时间.
        bool restart = true)
    {
        if (target == null)
            return;

        if (!restart)
        {
            if (DOTween.IsTweening(target.GetHashCode() + "MoveHint"))
            {
                return;
            }
        }

        HideMoveHint(target);
        // The widget starts hidden at alpha 0 and at startPosition, so nothing shows during
        // startDelay.
        target.gameObject.SetActive(true);
        target.color = new Color(target.color.r, target.color.g, target.color.b, 0);
        target.transform.position = startPosition;
        Sequence s1 = DOTween.Sequence();
        s1.AppendInterval(startDelay).AppendCallback(() =>
        {
            Sequence s = DOTween.Sequence();
            // Each pass fades in over 0.2 s, moves to endPosition over 1 s, fades out over 0.2 s
            // and then snaps back, 1.4 s per pass and 4.2 s for the three passes.
            s.Append( DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 1), 0.2f))
            .Append(target.transform.DOMove(endPosition, 1))
            .Append( DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 0), 0.2f))
            .AppendCallback(delegate ()
            {
                // The jump back happens while the widget is invisible, so the next pass starts
                // unseen from startPosition.
                target.transform.position = startPosition;
            })
            .Append( DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 1), 0.2f))
            .Append(target.transform.DOMove(endPosition, 1))
            .Append( DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 0), 0.2f))
            .AppendCallback(delegate ()
            {
                target.transform.position = startPosition;
            })
            .Append( DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 1), 0.2f))
            .Append(target.transform.DOMove(endPosition, 1))
            .Append( DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 0), 0.2f))
            .AppendCallback(delegate ()
            {
                target.transform.position = startPosition;
            })
            .AppendInterval(restartDelay) //wait restart
            .SetId(target.GetHashCode() + "MoveHint");
            if (isLoops)
            {
                s.SetLoops(-1);
            }
        });
        s1.SetId(target.GetHashCode() + "MoveHint");
    }
    public static void HideMoveHint(UIWidget target)
    {
        if (target == null)
            return;
        DOTween.Kill(target.GetHashCode() + "MoveHint");
        // The widget is deactivated rather than left at its current alpha, so a hint killed
        // mid-fade does not stay half visible.
        target.gameObject.SetActive(false);
    }

    public static void ShowFadeHint(UIWidget target , float startDelay = 5 , bool isLoops = true, float restartDelay = 5 ,//执行完成后的等待时间.
        bool restart = true)
    {
        if (target == null)
            return;

        if (!restart)
        {
            if (DOTween.IsTweening(target.GetHashCode() + "FadeHint"))
            {
                return;
            }
        }

        HideFadeHint(target);
        target.gameObject.SetActive(true);
        // Starting at alpha 0 keeps the widget invisible until the blink starts after startDelay.
        target.color = new Color(target.color.r, target.color.g, target.color.b, 0);

        Sequence s1 = DOTween.Sequence();
        s1.AppendInterval(startDelay).AppendCallback(() =>
        {
            Sequence s = DOTween.Sequence();
            // Three blinks of 0.5 s in and 0.5 s out, 3 s in all; the target colors keep the
            // widget's RGB and change only alpha.
            s.Append(DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 1), 0.5f))
            .Append(DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 0), 0.5f))
            .Append(DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 1), 0.5f))
            .Append(DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 0), 0.5f))
            .Append(DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 1), 0.5f))
            .Append(DOTween.To(() => target.color, (Color x) => target.color = x, new Color(target.color.r, target.color.g, target.color.b, 0), 0.5f))
            .AppendInterval(restartDelay) // wait restart
            .SetId(target.GetHashCode() + "FadeHint");
            if (isLoops)
            {
                s.SetLoops(-1);
            }
        });
        s1.SetId(target.GetHashCode() + "FadeHint");
    }
    public static void HideFadeHint(UIWidget target)
    {
        if (target == null)
            return;
        DOTween.Kill(target.GetHashCode() + "FadeHint");
        target.gameObject.SetActive(false);
    }

    public static void ShowMaskHint(SpriteRenderer mask , Vector3 position, UnityAction callback = null)
    {
        if (mask == null)
            return;
        HideMaskHint(mask);
        mask.gameObject.SetActive(true);
        mask.gameObject.transform.position = position;

        mask.color = new Color(mask.color.r, mask.color.g, mask.color.b, 0);
        // The fade runs to alpha 0.5 over 0.2 s; SetUpdate(true) makes it run independently of
        // Time.timeScale, so it still plays when the game is paused.
        DOTween.To(() => mask.color, (Color x) => mask.color = x, 
            new Color(mask.color.r, mask.color.g, mask.color.b, 0.5f), 0.2f).SetUpdate(true)
            .SetId(mask.GetHashCode() + "MaskHint");

        if(callback != null)
        {
            // The callback runs at once, right after the fade starts, and does not wait for it to
            // finish.
            callback();
        }
    }

    public static void HideMaskHint(SpriteRenderer mask , UnityAction callback = null)
    {
        if (mask == null)
            return;
        DOTween.Kill(mask.GetHashCode() + "MaskHint");
        mask.gameObject.SetActive(false);

        if (callback != null)
        {
            callback();
        }
    }
}
