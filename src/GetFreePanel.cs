/*
 * Shows a popup that lets the player unlock a store item by watching reward videos. Popup builds
 * the panel and sets Template, and Start wires the buttons and starts a refresh that repeats every
 * second. OnRefreshUI compares a view count kept in PlayerPrefs with Template.GetFreeNeedCount to
 * decide which button to show. Watching a video stops the refresh until the video-close event
 * arrives, which may add one view and then restarts it. Claiming spends the needed views and
 * stores a per-item unlock flag, which IsUnlock later reads.
 */
using UnityEngine;
using DG.Tweening;

public class GetFreePanel : PopupBoxBase
{
    protected UIButton mCloseBtn;
    protected UISprite mConnectSpr;
    protected UIButton mGetBtn;
    protected UIButton mWatch;
    protected UILabel mScheduleLab;
    protected UISprite mScheduleSpr;

    public static event ED_Void OnGetFreeCallback;

    public StoreTemplate Template;

    /// <summary>
    /// Lock key passed when playing a video and compared in OnNotityGetFree, so only videos started
    /// from this panel add a view.
    /// </summary>
    private const string _get_free_key = "_getfreepanel_";

    public static void Popup(string lockKey)
    {
        GetFreePanel panel = Common.InstantiateDump("UI/GetFree/Prefabs/GetFreePanel", GameObject.Find("UI Root"), true).AddComponent<GetFreePanel>();
        // Template must be set here, before Start runs, because Start and OnRefreshUI read
        // Template.key and GetFreeNeedCount.
        panel.Template = StoreTemplate.Tem(lockKey);
        panel.Show(null, PopupMode.ScaleOutback);
    }

    void Start()
    {
        mCloseBtn = WJUtils.FindComponent<UIButton>(gameObject, "Close");
        mCloseBtn.onClick.Add(new EventDelegate(this, "OnClickClose"));
        mConnectSpr = WJUtils.FindComponent<UISprite>(gameObject, "BtnConnect");
        mGetBtn = WJUtils.FindComponent<UIButton>(gameObject, "BtnGet");
        mGetBtn.onClick.Add(new EventDelegate(this, "OnClickGet"));
        mWatch = WJUtils.FindComponent<UIButton>(gameObject, "BtnWatch");
        mWatch.onClick.Add(new EventDelegate(this, "OnClickWatch"));

        UISprite titleSprite = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "title").GetComponent<UISprite>();
        // The setting is compared in lower case, so the title uses the Chinese sprite only for
        // "chinese" and the default sprite for every other language.
        string language = TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language.ToString().ToLower();
        if (language == "chinese")
        {
            titleSprite.spriteName = "getfree_cn";
        }
        else
        {
            titleSprite.spriteName = "getfree";
        }

        WJUtils.FindComponent<UILabel>(gameObject, "ContentLbl").text = StringsTemplate.Tem("getfree:" + Template.key).text;

        mScheduleLab = WJUtils.FindComponent<UILabel>(gameObject, "Times");
        mScheduleSpr = WJUtils.FindComponent<UISprite>(gameObject, "schedule");
        OnRefreshUI();

        // The first refresh runs at once and then every second, so the Watch/Connect choice
        // follows the reward video becoming ready.
        InvokeRepeating("OnRefreshUI", 1.0f, 1.0f);
        // This is a static event, so OnDestroy removes the handler again.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
    }

    void OnDestroy()
    {
        if (mIsShowed)
        {
            // Lowers the shared popup counter only when this panel was actually shown.
            PopupBoxBase.PopupCount--;
        }

        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
    }

    void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        // A view counts only for this panel's own key and only when WJUtils reports it unlocked.
        // The UI refresh and timer restart happen either way, because OnClickWatch stopped the
        // timer.
        if ((_get_free_key == getFreeLockKey) && WJUtils.IsGetFreeUnlocked(getFreeLockKey))
        {
            AddVideoTimes();
        }
        OnRefreshUI();
        CancelInvoke("OnRefreshUI");
        InvokeRepeating("OnRefreshUI", 1.0f, 1.0f);
    }

    void OnRefreshUI()
    {
        float progress = 0;
        // This counter is shared by every item, not kept per key.
        int currentCount = GetVideoTimes();
        int maxCount = Template.GetFreeNeedCount;
        // For example, 2 views of 3 needed tween the fill toward 0.667 and the label reads "2/3";
        // with 5 views the label is capped at "3/3".
        progress = (float)currentCount / (float)maxCount;
        // The tween uses the sprite as its id, so this kills the previous fill tween before the
        // new one starts.
        DOTween.Kill(mScheduleSpr, false);
        DOTween.To(() => mScheduleSpr.fillAmount, (f) => { mScheduleSpr.fillAmount = f; }, progress, 0.3f).SetId(mScheduleSpr).SetEase(Ease.Linear);
        currentCount = Mathf.Min(currentCount, maxCount);
        mScheduleLab.text = currentCount.ToString() + "/" + maxCount.ToString();
        // Exactly one of Get, Watch or the Connect sprite is left active: Get when there are
        // enough views, Watch when a video is ready, Connect otherwise.
        if (currentCount >= maxCount)
        {
            SetActive(mConnectSpr.gameObject, false);
            SetActive(mWatch.gameObject, false);
            SetActive(mGetBtn.gameObject, true);
        }
        else if (WJUtils.IsGetFreeRewardVideoReady())
        {
            SetActive(mConnectSpr.gameObject, false);
            SetActive(mGetBtn.gameObject, false);
            SetActive(mWatch.gameObject, true);
        }
        else
        {
            SetActive(mWatch.gameObject, false);
            SetActive(mGetBtn.gameObject, false);
            SetActive(mConnectSpr.gameObject, true);
        }
    }

    void SetActive(GameObject go, bool enable)
    {
        // Only touches objects whose active state differs from the one wanted.
        if (go.activeSelf != enable)
        {
            go.SetActive(enable);
        }
    }

    void OnClickClose()
    {
        Hide(null, true);
    }

    void OnClickWatch()
    {
        // The refresh stays stopped while the video plays; OnNotityGetFree restarts it.
        CancelInvoke("OnRefreshUI");
        WJUtils.PlayGetFreeRewardVideo(_get_free_key);
    }

    void OnClickGet()
    {
        // Views are spent before the panel hides and before listeners of OnGetFreeCallback run.
        GetUnlock();
        CancelInvoke("OnRefreshUI");
        OnClickClose();
        if (OnGetFreeCallback != null)
        {
            OnGetFreeCallback();
        }
    }

    public static int GetVideoTimes()
    {
        return PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES", 0);
    }

    public static void AddVideoTimes()
    {
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", GetVideoTimes() + 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A per-key counter kept under its own PlayerPrefs name, separate from the shared counter the
    /// panel shows.
    /// </summary>
    public static int GetVideoTimes(string key)
    {
        return PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES_" + key, 0);
    }

    public static void AddVideoTimes(string key)
    {
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES_" + key, GetVideoTimes(key) + 1);
        PlayerPrefs.Save();
    }

    public static void GetUnlock(string iapKey)
    {
        StoreTemplate tmpTemplate = StoreTemplate.Tem(iapKey);
        // Subtracts the item's need count from the shared counter, floored at 0, so 5 views minus
        // 3 leaves 2. The unlock flag is stored under the template's GetFreeKey.
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", Mathf.Max(0, GetVideoTimes() - tmpTemplate.GetFreeNeedCount));
        PlayerPrefs.SetInt("VIDEO_" + tmpTemplate.GetFreeKey + "_GetFree", 1);
        PlayerPrefs.Save();
    }

    void GetUnlock()
    {
        // The same spend as the static overload, but here the flag is stored under Template.key.
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", Mathf.Max(0, GetVideoTimes() - Template.GetFreeNeedCount));
        PlayerPrefs.SetInt("VIDEO_" + Template.key + "_GetFree", 1);
        PlayerPrefs.Save();
    }

    public static bool IsUnlock(string getFreeKey)
    {
        // When video get-free is disabled, every item reads as locked, whatever flag is stored.
        if (Common.IsEnableVideoGetFree())
        {
            return PlayerPrefs.GetInt("VIDEO_" + getFreeKey + "_GetFree", 0) == 1;
        }
        return false;
    }
}
