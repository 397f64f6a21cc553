/*
 * Runs the splash screen. On awake it fits the splash anchors into the safe area and runs the SDK,
 * store, rating and ad setup. It then plays the title sound, animates two logos and, after a fixed
 * delay, loads the home scene. While running it reacts to the app losing or regaining focus: a
 * focus loss records the time and schedules reminder notifications, and a return after more than
 * 90 seconds refreshes the more-games data and shows the rating prompt and an ad again. More-game
 * popup events get matching sound effects.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ApplicationScene : WJApplication
{
    /// <summary>
    /// Loaded by name, so this scene must be listed in the build settings.
    /// </summary>
    private const string FIRST_SCENE_NAME = "P201_Home";
    /// <summary>
    /// Seconds before the home scene loads; the 0.6 second logo tween ends well before this.
    /// </summary>
    private const float SPLASH_WAIT_TIME = 3f;
    private bool mIsPlayed = false;
    /// <summary>
    /// Set at construction, so a foreground return that comes before any focus loss measures time
    /// from when this object was created.
    /// </summary>
    private System.DateTime mEnterBackgroundTime = System.DateTime.Now;

    protected override void SuperOnAwake()
    {
        GameObject splash = GameObject.Find("Splash");
        if (splash)
        {
            // Anchors are moved into the safe area before base.SuperOnAwake runs.
            UIAnchor[] anchors = splash.GetComponentsInChildren<UIAnchor>();
            foreach (UIAnchor uiAnchor in anchors)
                HfNGUITools.SetUIAnchorInSafeArea(uiAnchor);
        }

        base.SuperOnAwake();

        Initialize();

        WJSound2D.PlayEffect("titlesound", false);

        // Scale Y of 1 shows the logo upright; -1 shows the second logo mirrored vertically.
        ShowLibiigame("Libiigame", 1.0f);
        ShowLibiigame("Libiigame_1", -1.0f);

        // Invoke looks the method up by its name string, so renaming LoadFirstScene does not break
        // the build but stops the scene from loading.
        Invoke("LoadFirstScene", SPLASH_WAIT_TIME);
    }

    public override void ApplicationDidEnterBackground()
    {
        base.ApplicationDidEnterBackground();

        mIsPlayed = false;
        Debug.Log("ApplicationDidEnterBackground");
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            // The timestamp that ApplicationWillEnterForeground measures against.
            mEnterBackgroundTime = System.DateTime.Now;
            Debug.Log("OnApplicationFocus" + mEnterBackgroundTime);
            // The three reminder texts come from string templates keyed by the day they are for.
            WJUtils.AddCommonLocalNotifications(StringsTemplate.Tem("notifi:nextday").text,
             StringsTemplate.Tem("notifi:thirdday").text, StringsTemplate.Tem("notifi:fourthday").text);
        }
        else
        {
            // Pending reminders are removed once the app has focus again.
            WJUtils.ClearAllLocalNotifications();
        }
    }

    public override void ApplicationWillEnterForeground()
    {
        base.ApplicationWillEnterForeground();
        Debug.Log("OnApplicationFocus now " + System.DateTime.Now);

        Debug.Log("OnApplicationFocus" + (System.DateTime.Now - mEnterBackgroundTime).Seconds);
        // TotalSeconds counts the whole gap: a 120 second absence passes the 90 second test, while
        // a 60 second absence skips the refresh.
        if ((System.DateTime.Now - mEnterBackgroundTime).TotalSeconds > 90)
        {
            WJUtils.UpdateMoreGameData("YOUR_APP_ID");
            WJUtils.CheckRatingOnStartup(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "http://appstore.huawei.com/app/YOUR_APP_ID", false);
            Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.HomeScreen);
            mIsPlayed = true;
        }

        Debug.Log("ApplicationWillEnterForeground");
    }

    public override void OnMoreGameEvent(MoreGameEvent e)
    {
        switch (e)
        {
            // Show and Selected share the popup sound; events not listed play nothing.
            case MoreGameEvent.Show:
            case MoreGameEvent.Selected:
                Common.PlaySoundEffectOneShot("Common:popup");
                break;

            case MoreGameEvent.Close:
                Common.PlaySoundEffectOneShot("Common:close");
                break;
        }
    }

    void Initialize()
    {
        WJUtils.Start("com.torvilor.incrediblecandy.huawei", "YOUR_APP_KEY");
        WJUtils.SetTorvilorNativeAndroidVersion(2);
        if (WJUtils.IsUseNewAndroidAdRule() && WJUtils.GetChannelName() != "HUAWEI")
        {
            if (WJUtils.IsNetworkAvailable())
            {
                WJUtils.SetIapDisabled(false);
                WJUtils.SetAdsRemoved(false);
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("Clean").IapId, true);
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("Run").IapId, true);
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("Bubble").IapId, true);
            }
            else
            {
                WJUtils.SetIapDisabled(false);
                WJUtils.SetAdsRemoved(false);
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("Clean").IapId, false);
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("Run").IapId, false);
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("Bubble").IapId, false);
            }
        }

        // Find only returns active objects; DestroyImmediate removes the counter within this
        // frame.
        GameObject fpsObj = GameObject.Find("FPS Counter");
        if (fpsObj)
            Object.DestroyImmediate(fpsObj);

        WJUtils.CallAction_Void(14, string.Empty);

        WJUtils.SyncHuaWeiStorePlist();
        WJUtils.UpdateMoreGameData("YOUR_APP_ID");
        // The same rating prompt shown on a long foreground return.
        WJUtils.CheckRatingOnStartup(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "http://appstore.huawei.com/app/YOUR_APP_ID", false);

        // Loads a full-screen ad ahead of time so one can be shown later.
        WJUtils.PrepareAdsFullScreen("YOUR_ADMOB_FULLSCREEN_AD_UNIT_ID");
    }

    void ShowLibiigame(string icon, float scaleY)
    {
        // Both the logo and its left01 child switch to sprites for the current language.
        GameObject icGO = JalroTec.Find(icon).gameObject;

        CandyUtils.SetSpriteNameByLang(icGO);

        GameObject l01GO = WJUtils.FindGameObjectByName(icGO, "left01");
        CandyUtils.SetSpriteNameByLang(l01GO);

        // OutBack makes the logo overshoot slightly before it settles at its final scale over 0.6
        // seconds.
        icGO.transform.DOScale(new Vector3(1, scaleY, 1), 0.6f).SetEase(Ease.OutBack);
    }

    void LoadFirstScene()
    {
        SceneManager.LoadScene(FIRST_SCENE_NAME);
    }
}
