/*
 * Switches scenes through a loading screen. GotoScene stores the target in statics and loads the
 * loading scene additively; the component in that scene then fades in, loads a blank scene to free
 * memory, waits, loads the target and fades out. The statics carry data to that new instance.
 * IsLoading stays true from the request until the fade-out ends, so any request in between is
 * dropped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public static bool IsLoading;

    private static float sLoadingWait = 1.0f;
    private static string sNextScene = string.Empty;
    private static string sCurrentScene = string.Empty;

    private LoadingFade mLoadingFadeFunction;

    public static void GotoScene(string toSceneKey, string loadingSceneName = "Loading2", float loadingWait = 1.0f)
    {
        if (IsLoading)
        {
            return;
        }
        // Needs an object named "PBase" with a PBase component in the current scene; its page
        // number is saved as the previous page.
        PBase tmpPBase = GameObject.Find("PBase").GetComponent<PBase>();
        Singleton<GameManager>.Instance.PrevPageNumber = tmpPBase.GetPageNumPublic();
        sLoadingWait = loadingWait;
        sNextScene = toSceneKey;
        IsLoading = true;

        WJUtils.HideAds();
        sCurrentScene = SceneManager.GetActiveScene().name;
        // Loaded additively so the current scene stays visible under the fade until LoadNextScene
        // replaces it.
        SceneManager.LoadSceneAsync(loadingSceneName, LoadSceneMode.Additive);
    }

    void Awake()
    {
        mLoadingFadeFunction = gameObject.GetComponent<LoadingFade>();
        if (mLoadingFadeFunction)
        {
            mLoadingFadeFunction.Init();
        }
        else
        {
            Debug.LogError("需要在此处挂上 LoadingFade 接口来实现切场景动画!");
        }

        GameObject loadingRoot = GameObject.Find("LoadingRoot");
        if (loadingRoot)
        {
            UIAnchor[] uiAnchors = loadingRoot.GetComponentsInChildren<UIAnchor>();
            foreach (UIAnchor uiAnchor in uiAnchors)
            {
                // 调整锚点，适配异形屏
                HfNGUITools.SetUIAnchorInSafeArea(uiAnchor);
            }
        }
    }

    void Start()
    {
        // Keeps this object alive through the single-mode loads in LoadNextScene, which unload the
        // scene it came from.
        DontDestroyOnLoad(gameObject);

        mLoadingFadeFunction.FadeIn(delegate()
        {
            // The ad check runs once the screen is covered, before the first load.
            ShouldDisplayVideoAds();
            StartCoroutine(LoadNextScene());
        });
    }

    IEnumerator LoadNextScene()
    {
        // Single mode replaces everything except objects kept alive, so the old scene is gone
        // before LoadingBlankScene's Awake frees memory.
        yield return SceneManager.LoadSceneAsync("LoadingBlankScene");
        yield return new WaitForSeconds(sLoadingWait);
        yield return SceneManager.LoadSceneAsync(sNextScene);
        mLoadingFadeFunction.FadeOut(delegate()
        {
            IsLoading = false;
            // Cleared only after the fade-out, so GotoScene ignores calls until the screen is
            // uncovered.
            DestroyImmediate(gameObject, true);
        });
    }

    /// <summary>
    /// Only two kinds of transition qualify: entering P101 or P102 from a scene other than P101,
    /// P102 or P201, or leaving P101 or P102 for such a scene. Nothing is shown once either finish
    /// flag is 1.
    /// </summary>
    private bool ShouldDisplayVideoAds()
    {
        if (PlayerPrefs.GetInt("firstFinishGame", 0) == 1 || PlayerPrefs.GetInt("secondFinishGame", 0) == 1)
        {
            return false;
        }

        if (sNextScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101) ||
            sNextScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102))
        {
            if (sCurrentScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102)
                && sCurrentScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101)
                && sCurrentScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P201))
            {
                // 累计关卡判定
                int gameInCount = PlayerPrefs.GetInt("gameInCount", 0);
                // At a count of 3 or more, a Chartboost interstitial shows and the count resets,
                // taking priority over the cross interstitial below.
                if (gameInCount >= 3)
                {
                    Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.LevelComplete);
                    PlayerPrefs.SetInt("gameInCount", 0);
                    return false;
                }
            }
        }

        if (sCurrentScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101) ||
            sCurrentScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102))
        {
            if (sNextScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102)
                && sNextScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101)
                && sNextScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P201))
            {
                // 累计关卡判定
                int gameInCount = PlayerPrefs.GetInt("gameInCount", 0);
                if (gameInCount >= 3)
                {
                    Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.LevelComplete);
                    PlayerPrefs.SetInt("gameInCount", 0);
                    return false;
                }
            }
        }

        // Repeats the same two transition tests as above; this is reached only when the count is
        // below 3.
        bool stepIn = false;
        if (sNextScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101) ||
            sNextScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102))
        {
            if (sCurrentScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102)
                && sCurrentScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101)
                && sCurrentScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P201))
            {
                stepIn = true;
            }
        }
        if (sCurrentScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101) ||
            sCurrentScene == Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102))
        {
            if (sNextScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102)
                && sNextScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101)
                && sNextScene != Singleton<GameManager>.Instance.GetSceneName(PageNumber.P201))
            {
                stepIn = true;
            }
        }
        if (stepIn)
        {
            // The cross interstitial shows only when a reward video is ready.
            if (WJUtils.IsGetFreeRewardVideoReady(true))
            {
                WJUtils.ShowTorvilorCrossInterstitial();
                return true;
            }
        }
        return false;
    }
}
