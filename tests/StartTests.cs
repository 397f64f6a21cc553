using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start and the scene transitions, through the game's classes as the host joins them.
public class StartTests
{
    // Starts the game on a scene as the host does, with fresh saved data (or the data of an earlier start).
    // "before" sets what the new game manager holds before the first scene wakes.
    internal static List<string> Start(string scene, string dataPath = null, SystemLanguage language = SystemLanguage.English, System.Action before = null)
    {
        var lines = new List<string>();
        StubEngine.Output = lines.Add;
        StubEngine.Language = language;
        StubEngine.DataPath = dataPath ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid());
        StubEngine.PrefsFile = System.IO.Path.Combine(StubEngine.DataPath, "playerprefs.txt");
        // A new start of the app: no game manager or loading left over from an earlier test.
        const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(Singleton<GameManager>).GetField("sInstance", Hidden).SetValue(null, null);
        LoadingScene.IsLoading = false;
        before?.Invoke();
        GameHost.Boot(scene);
        return lines;
    }

    // Home → the game through the loading screen, as a chosen game goes; "paid" buys its pack (test code only).
    internal static List<string> Game(PageNumber page, bool paid = false, System.Action before = null, string dataPath = null)
    {
        var log = Start("P201_Home", dataPath, before: before);
        DataManager.instance.ClearGlobleData(); // no game data in memory from an earlier test (P011's first play)
        if (paid) Pay(page);
        StubEngine.RunSeconds(1f);
        Singleton<GameManager>.Instance.SetGameInfo(page, GameManager.GameType.Battle);
        Singleton<GameManager>.Instance.PlayOrFinishGame();
        StubEngine.RunSeconds(4f);
        Assert.Equal(Singleton<GameManager>.Instance.GetSceneName(page), SceneManager.GetActiveScene().name);
        return log;
    }

    // The test plays the paying store: the page's pack is bought (test code only).
    internal static void Pay(PageNumber page) =>
        WJUtils.SetInAppPurchased(StoreTemplate.Tem(Singleton<GameManager>.Instance.GetLockKey(page)).IapId, true);

    internal static void Run(params string[] script)
    {
        foreach (var line in script) GameHost.Exec(line);
    }

    [Fact]
    public void SplashSetsUpTheSdkAndLoadsHomeAfterThreeSeconds()
    {
        var log = Start("Application");
        Assert.Contains(log, l => l.StartsWith("[sdk] Start("));
        Assert.Contains(log, l => l.Contains("titlesound"));
        StubEngine.RunSeconds(2.5f);
        Assert.Equal("Application", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, GameObject.Find("Libiigame").transform.localScale.y, 3);
        Assert.Equal(-1f, GameObject.Find("Libiigame_1").transform.localScale.y, 3);
        StubEngine.RunSeconds(1f);
        Assert.Equal("P201_Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LeavingTheAppSchedulesTheRemindersFromTheStringsTable()
    {
        var log = Start("Application");
        GameHost.Exec("focus off");
        string line = log.Find(l => l.StartsWith("[sdk] AddCommonLocalNotifications"));
        Assert.Contains(StringsTemplate.Tem("notifi:nextday").text, line);
        GameHost.Exec("focus on");
        Assert.Contains(log, l => l.StartsWith("[sdk] ClearAllLocalNotifications"));
    }

    [Fact]
    public void GotoSceneFadesThroughTheBlankSceneAndRecordsThePreviousPage()
    {
        var log = Start("P201_Home");
        StubEngine.RunSeconds(1f);
        LoadingScene.GotoScene("TestPBase", "LoadingFade01");
        StubEngine.RunFrames(2);
        Assert.True(LoadingScene.IsLoading);
        Assert.Equal(PageNumber.P201, Singleton<GameManager>.Instance.PrevPageNumber);
        StubEngine.RunSeconds(4f);
        Assert.False(LoadingScene.IsLoading);
        Assert.Equal("TestPBase", SceneManager.GetActiveScene().name);
        Assert.True(log.FindIndex(l => l.Contains("load LoadingBlankScene")) < log.FindIndex(l => l.Contains("load TestPBase")));
        Assert.Null(GameObject.Find("LoadingRoot"));
    }
}
