// Stand-in for the outside WJ SDK (not the real library): logs every store/ads/rating/share call and answers unpaid / not available / no; game-object helpers do their real work.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public enum MoreGameEvent { Show, Selected, Close }

public static class WJUtils
{
    public enum ChartboostLocation { HomeScreen, LevelComplete }

    // Fired by the SDK when a reward video closes (key, rewarded). No video ever plays here.
    public static event Action<string, int> OnGetFreeRewardVideoClose;
    // Called by the SDK when a gift code is accepted. No code is ever accepted here.
    public static Action OnHuaWeiGiftCodeSuccessed;

    // Store flags the app itself sets (kept in memory, like the SDK's store record).
    static readonly HashSet<string> purchased = new HashSet<string>();
    static bool adsRemoved, iapDisabled;
    static readonly Dictionary<string, float> lastClick = new Dictionary<string, float>();
    static Texture2D lastShot;

    static WJUtils()
    {
        StubEngine.Resetting += () =>
        {
            lastClick.Clear(); lastShot = null; purchased.Clear();
            OnGetFreeRewardVideoClose = null; OnHuaWeiGiftCodeSuccessed = null;
        };
    }

    static void Log(string method, params object[] args) =>
        StubEngine.Print("[sdk] " + method + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a is string s ? "\"" + s + "\"" : a.ToString())) + ")");

    // ---- start-up / platform ----
    public static void Start(string appId, string appKey) => Log("Start", appId, appKey);
    public static void SetTorvilorNativeAndroidVersion(int version) => Log("SetTorvilorNativeAndroidVersion", version);
    public static bool IsUseNewAndroidAdRule() { Log("IsUseNewAndroidAdRule"); return false; }
    public static bool IsNetworkAvailable() { Log("IsNetworkAvailable"); return false; }
    public static string GetChannelName() { Log("GetChannelName"); return "Stub"; }
    public static string GetThisAppVerName() { Log("GetThisAppVerName"); return "1.0"; }
    public static void CallAction_Void(int action, string arg) => Log("CallAction_Void", action, arg);
    public static void CallAction_Void(Enum action, string arg) => Log("CallAction_Void", action, arg);
    public static void UmengEvent(string key, params string[] values) => Log("UmengEvent", key, string.Join("|", values));
    public static void OpenURL(string url, bool inApp) => Log("OpenURL", url, inApp);
    public static void ShowMessageBox(string text) => Log("ShowMessageBox", text);

    // ---- in-app purchase ----
    public static void SetIapDisabled(bool disabled) { Log("SetIapDisabled", disabled); iapDisabled = disabled; }
    public static void SyncHuaWeiStorePlist() => Log("SyncHuaWeiStorePlist");

    public static void SetInAppPurchased(string iapId, bool value)
    {
        Log("SetInAppPurchased", iapId, value);
        if (iapId == null) return;
        if (value) purchased.Add(iapId); else purchased.Remove(iapId);
    }

    // True when the app recorded iapId (or the optional all-in-one id) as purchased.
    public static bool IsInAppPurchased(string iapId, string allId)
    {
        bool r = (iapId != null && purchased.Contains(iapId)) || (allId != null && purchased.Contains(allId));
        Log("IsInAppPurchased", iapId, allId);
        return r;
    }

    // The store is not reachable: a purchase never completes, so no success callback is sent.
    public static void InAppPurchase(int tag, string iapId, Action<int, string> callback) =>
        Log("InAppPurchase", tag, iapId, iapDisabled ? "disabled" : "not available");

    // Nothing to restore: the callback gets the caller's tag with an empty result.
    public static void InAppRestore(int tag, Action<int, string> callback)
    {
        Log("InAppRestore", tag);
        callback?.Invoke(tag, string.Empty);
    }

    // No price list from the store.
    public static List<object> GetProductInfoList() { Log("GetProductInfoList"); return new List<object>(); }

    public static void OpenHuaWeiGiftCode() => Log("OpenHuaWeiGiftCode");

    // ---- ads ----
    public static void SetAdsRemoved(bool removed) { Log("SetAdsRemoved", removed); adsRemoved = removed; }
    public static bool IsAdsRemoved() { Log("IsAdsRemoved"); return adsRemoved; }
    public static void RemoveAds() => Log("RemoveAds");
    public static void ShowAds(string adUnitId, char size, int x, int y) => Log("ShowAds", adUnitId, size, x, y);
    public static void HideAds() => Log("HideAds");
    public static bool IsAdsVisible() { Log("IsAdsVisible"); return false; }
    public static bool IsAdsReallyVisible() { Log("IsAdsReallyVisible"); return false; }
    public static Vector2 GetAdsRealSize(char size) { Log("GetAdsRealSize", size); return Vector2.zero; }
    public static void PrepareAdsFullScreen(string adUnitId) => Log("PrepareAdsFullScreen", adUnitId);
    public static void ShowChartboostOnPlayButton() => Log("ShowChartboostOnPlayButton");
    public static void ShowTorvilorCrossInterstitial() => Log("ShowTorvilorCrossInterstitial");

    public static bool IsGetFreeRewardVideoReady(bool crossPromo = false, string placement = "")
    {
        Log("IsGetFreeRewardVideoReady", crossPromo, placement);
        return false;
    }

    public static void PlayGetFreeRewardVideo(string key, bool showTip = false, Action onDone = null) =>
        Log("PlayGetFreeRewardVideo", key, showTip);

    public static bool IsGetFreeUnlocked(string key) { Log("IsGetFreeUnlocked", key); return false; }

    // ---- more games / sign-in / parents ----
    public static void UpdateMoreGameData(string appId) => Log("UpdateMoreGameData", appId);
    public static void ShowMoreGameButton(int x, int y, int w, int h, string appId, string url, char style, bool animated) =>
        Log("ShowMoreGameButton", x, y, w, h, appId, url, style, animated);
    public static void HideMoreGameButton() => Log("HideMoreGameButton");
    public static void ShowHuaweiSignInButton() => Log("ShowHuaweiSignInButton");
    public static void HideHuaweiSignInButton() => Log("HideHuaweiSignInButton");
    public static void ShowForParentDialog(string appId, string url) => Log("ShowForParentDialog", appId, url);

    // ---- rating / notifications / sharing ----
    public static void CheckRatingOnStartup(string title, string message, string url, bool force) => Log("CheckRatingOnStartup", title, message, url, force);
    public static void FirstTimeRating(string title, string message, string url) => Log("FirstTimeRating", title, message, url);
    public static void PromptForRating(string title, string message, string url, bool force) => Log("PromptForRating", title, message, url, force);
    public static void AddCommonLocalNotifications(string day2, string day3, string day4) => Log("AddCommonLocalNotifications", day2, day3, day4);
    public static void ClearAllLocalNotifications() => Log("ClearAllLocalNotifications");
    public static void SendEMail(string content) => Log("SendEMail", content);
    public static void SharePhoto(string path, string text, string appId) => Log("SharePhoto", path, text, appId);

    // ---- screenshots (nothing is rendered: a capture is a blank screen-sized texture) ----
    public static Texture2D CaptureScreen(Camera camera, bool withUI, int cullingMask)
    {
        Log("CaptureScreen", camera ? camera.name : null, withUI, cullingMask);
        return lastShot = new Texture2D(Screen.width, Screen.height);
    }

    public static Texture2D ClipCaptureScreenTexture(int x, int y, int width, int height)
    {
        Log("ClipCaptureScreenTexture", x, y, width, height);
        var src = lastShot ?? new Texture2D(Screen.width, Screen.height);
        var tex = new Texture2D(width, height);
        tex.SetPixels(src.GetPixels(x, y, width, height));
        tex.Apply();
        return lastShot = tex;
    }

    // Shows the watermark, captures the screen after `delay` seconds, hands the capture to the callback.
    public static void AppendWatermarkTemplate(GameObject watermark, Action<Texture2D> onCaptured, float delay, int depth)
    {
        Log("AppendWatermarkTemplate", watermark ? watermark.name : null, delay, depth);
        if (watermark) watermark.SetActive(true);
        float left = delay;
        Action<float> tick = null;
        tick = dt =>
        {
            left -= dt;
            if (left > 0f) return;
            StubEngine.Ticked -= tick;
            lastShot = new Texture2D(Screen.width, Screen.height);
            onCaptured?.Invoke(lastShot);
        };
        StubEngine.Ticked += tick;
    }

    public static Texture2D GetLastScreenshotTexture2D() { Log("GetLastScreenshotTexture2D"); return lastShot; }

    // Writes the last capture as a PNG in the data folder and returns its path (empty when there is none).
    public static string SaveLastScreenshot(bool withWatermark = true)
    {
        Log("SaveLastScreenshot", withWatermark);
        if (lastShot == null) return string.Empty;
        string path = Path.Combine(Application.persistentDataPath, "screenshot.png");
        File.WriteAllBytes(path, lastShot.EncodeToPNG());
        return path;
    }

    public static void SaveLastScreenshotToSystemAlbum(string album) => Log("SaveLastScreenshotToSystemAlbum", album);

    // ---- game-object helpers ----
    // A direct child (active or not) with this name.
    public static GameObject FindGameObjectByName(this GameObject parent, string name)
    {
        if (parent == null) return null;
        foreach (Transform c in parent.transform)
            if (c.name == name) return c.gameObject;
        return null;
    }

    // Any descendant (active or not) with this name, depth first.
    public static GameObject FindGameObjectByNameInAllChildren(this GameObject parent, string name)
    {
        if (parent == null) return null;
        foreach (Transform c in parent.transform)
        {
            if (c.name == name) return c.gameObject;
            var found = FindGameObjectByNameInAllChildren(c.gameObject, name);
            if (found != null) return found;
        }
        return null;
    }

    public static T FindComponent<T>(GameObject parent, string name) where T : Component
    {
        var go = FindGameObjectByNameInAllChildren(parent, name);
        return go != null ? go.GetComponent<T>() : null;
    }

    // Puts go under parent keeping its local transform; optionally gives it the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject go, bool layerFollowParent = true)
    {
        if (go == null) return null;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            if (layerFollowParent) SetLayer(go.transform, parent.layer);
        }
        return go;
    }

    static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        foreach (Transform c in t) SetLayer(c, layer);
    }

    public static GameObject InstantiatePrefab(string path, GameObject parent = null)
    {
        var prefab = Resources.Load<GameObject>(path);
        if (prefab == null) return null;
        var go = Object.Instantiate(prefab);
        return parent != null ? AddChild(parent, go, true) : go;
    }

    public static int RandomInt(int max) => Random.Range(0, max);

    // False when the same key was accepted less than `interval` seconds ago.
    public static bool CanClick(string key, float interval)
    {
        float now = Time.realtimeSinceStartup;
        if (lastClick.TryGetValue(key, out float t) && now - t < interval) return false;
        lastClick[key] = now;
        return true;
    }

    // Screen pixels to NGUI units of the active UI root.
    public static Vector2 Pixel2Ngui(Vector2 pixels)
    {
        var root = WJNGUITools.GetActiveUIRoot();
        return root != null ? pixels * root.pixelSizeAdjustment : pixels;
    }
}
