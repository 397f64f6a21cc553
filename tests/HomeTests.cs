/*
 * Drives the Home scene through StartTests and the GameHost script commands, then asserts on the
 * scene objects, the saved settings and the log lines the stubs print. A test may restart the game
 * with the previous run's data path to read back saved state. A test that plays the store stub's
 * purchase record puts it back before returning.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Home's toolbar and popups, the store and its locks, language, sound and saved state, through the host.
public class HomeTests
{
    /// <summary>
    /// Starts the Home scene in the given device language and lets it settle for three seconds. It
    /// returns the live log list, which keeps growing as the test runs. A null dataPath is passed
    /// on to StartTests.Start.
    /// </summary>
    static List<string> Start(SystemLanguage language = SystemLanguage.English, string dataPath = null)
    {
        var lines = StartTests.Start("P201_Home", dataPath, language);
        GameHost.Exec("wait 3");
        return lines;
    }

    const string Clean = "UI Root/Store(Clone)/Scroll View/Clean";

    [Fact]
    public void BuyingInTheStoreStaysLockedUntilTheStoreAnswersPaid()
    {
        var log = Start();
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/store", "wait 2", "tap " + Clean, "wait 1");
        // The store button sends a purchase request with the pack's tag and IAP id. The SDK stub
        // only logs it and never calls back, so the pack must stay locked.
        Assert.Contains(log, l => l.StartsWith("[sdk] InAppPurchase(9002, \"lb20180518sccleanpack2\""));
        Assert.False(Common.IsPurchased("Clean"));
        Assert.False(GameObject.Find(Clean).transform.Find("Purchased").gameObject.activeSelf);

        string iap = StoreTemplate.Tem("Clean").IapId;
        // Marks the pack as paid in the SDK stub's in-memory record, so the store's own purchase
        // check finds it. The finally block clears it again.
        WJUtils.SetInAppPurchased(iap, true); // the test plays the paying store
        try
        {
            // Delivers the purchase answer the way the SDK callback would. The store then unlocks
            // the pack on a later frame, hence the two frames run next.
            GameObject.Find("UI Root/Store(Clone)").GetComponent<Store>().OnNotifyIapCallback(Store.PURCHASED_TAG, iap);
            StartTests.Run("frames 2");
            Assert.True(Common.IsPurchased("Clean"));
            Assert.True(GameObject.Find(Clean + "/Purchased").activeSelf);
            // Only the paid pack is marked: the Run pack's Purchased badge stays hidden.
            Assert.False(GameObject.Find("UI Root/Store(Clone)/Scroll View/Run").transform.Find("Purchased").gameObject.activeSelf);
        }
        finally { WJUtils.SetInAppPurchased(iap, false); }
    }

    [Fact]
    public void TheInfoDialogOpensInTheDeviceLanguageAndCloses()
    {
        Start(SystemLanguage.ChineseSimplified);
        // With Simplified Chinese as the device language, home picks the cn sprite name and keeps
        // only the cn logo.
        Assert.Equal("name_cn", GameObject.Find("frontLayer/name").GetComponent<UISprite>().spriteName);
        Assert.NotNull(GameObject.Find("frontLayer/logo/logo@cn"));
        Assert.Null(GameObject.Find("frontLayer/logo/logo@en"));
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/info", "wait 2");
        Assert.Equal("title_cn", GameObject.Find("UI Root/InfoDialog(Clone)/title").GetComponent<UISprite>().spriteName);
        StartTests.Run("tap UI Root/InfoDialog(Clone)/ButtonClose", "wait 2");
        Assert.Null(GameObject.Find("UI Root/InfoDialog(Clone)"));
    }

    [Fact]
    public void TheSoundChoiceIsSavedAndReadBackAfterARestart()
    {
        Start();
        Assert.False(WJSound2D.Mute);
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/sound");
        Assert.True(WJSound2D.Mute);
        // Restarts with the first run's data path, so the mute choice has to come back from saved
        // data.
        Start(dataPath: StubEngine.DataPath);
        Assert.True(WJSound2D.Mute);
    }

    // With sound off saved, a new start's paid P009 run plays its song on the page's own source, muted.
    [Fact]
    public void SavedSoundOffMutesThePagesOwnSong()
    {
        Start();
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/sound");
        var log = StartTests.Game(PageNumber.P009, true, () => Singleton<GameManager>.Instance.p009Tip = false, StubEngine.DataPath);
        StartTests.Run("wait 6");
        var song = GameObject.Find("PBase").GetComponent<AudioSource>();
        // The song is started (the audio log shows its clip) but its source is muted.
        Assert.Contains("[audio] play " + song.clip.name, log);
        Assert.True(song.mute);
    }

    // The message box, the survey and the get-free panel open from home's prefabs through their own classes, and close.
    [Fact]
    public void MessageBoxSurveyAndGetFreePanelOpenAndClose()
    {
        var log = Start();
        var answers = new List<MessageBox.Result>();
        foreach (var button in new[] { "Yes", "No" })
        {
            // Opens a fresh yes/no box on each pass. The callback appends each answer, so the
            // order of the list matches the order of the buttons.
            MessageBox.PopopYesNo("sure?", answers.Add);
            StartTests.Run("wait 1");
            Assert.Equal("sure?", GameObject.Find("UI Root/MessageBox(Clone)/Description").GetComponent<UILabel>().text);
            StartTests.Run("tap UI Root/MessageBox(Clone)/" + button, "wait 1");
            Assert.Null(GameObject.Find("UI Root/MessageBox(Clone)"));
        }
        Assert.Equal(new[] { MessageBox.Result.Yes, MessageBox.Result.No }, answers);

        int closed = 0;
        LBPlayerSurvey.ShowGender(() => closed++);
        StartTests.Run("wait 1", "tap UI Root/Screen_Center/genderDialog/girl", "wait 1");
        Assert.Null(GameObject.Find("UI Root/Screen_Center/genderDialog"));
        LBPlayerSurvey.ShowAge(() => closed++);
        const string Age = "UI Root/Screen_Center/ageDialog/";
        // OK with no age entered shows the hint through the SDK's message box instead of closing.
        StartTests.Run("wait 1", "tap " + Age + "ok");
        Assert.Contains(log, l => l.StartsWith("[sdk] ShowMessageBox(\"" + StringsTemplate.Tem("survey:ageHint").text));
        // Four digit taps leave "12" on the label. That value is what the age event reports after
        // OK.
        StartTests.Run("tap " + Age + "num0", "tap " + Age + "num1", "tap " + Age + "num2", "tap " + Age + "num3");
        Assert.Equal("12", GameObject.Find(Age + "ageLabel").GetComponent<UILabel>().text);
        StartTests.Run("tap " + Age + "ok", "wait 1");
        Assert.Contains(log, l => l.StartsWith("[sdk] UmengEvent(\"ageEN\", \"12\""));
        Assert.Null(GameObject.Find("UI Root/Screen_Center/ageDialog"));
        // Each dialog's close callback ran once.
        Assert.Equal(2, closed);

        // The strings table has no "getfree:<pack>" row that the panel reads (src/ResolutionTemplate.cs): given here.
        StringsTemplate.Dic()["getfree:Clean"] = new StringsTemplate { key = "getfree:Clean", text = "Clean pack" };
        GetFreePanel.Popup("Clean");
        StartTests.Run("wait 1");
        // The panel starts at "0/20".
        Assert.Equal("0/20", GameObject.Find("UI Root/GetFreePanel(Clone)/Times").GetComponent<UILabel>().text);
        StartTests.Run("tap UI Root/GetFreePanel(Clone)/Close", "wait 1");
        Assert.Null(GameObject.Find("UI Root/GetFreePanel(Clone)"));
        // No step of the test printed an error line.
        Assert.DoesNotContain(log, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void StartLeavesHomeThroughTheLoadingForTheMainPage()
    {
        var log = Start();
        StartTests.Run("tap frontLayer/start", "wait 5");
        Assert.Equal("P101_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains("[scene] load Loading2 (Additive)", log);
        // Leaving home records P201 as the page it came from.
        Assert.Equal(PageNumber.P201, Singleton<GameManager>.Instance.PrevPageNumber);
    }
}
