using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 3-7: home's toolbar and popups, the store and its locks, language, sound and saved state, through the host.
public class HomeTests
{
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
        Assert.Contains(log, l => l.StartsWith("[sdk] InAppPurchase(9002, \"lb20180518sccleanpack2\""));
        Assert.False(Common.IsPurchased("Clean"));
        Assert.False(GameObject.Find(Clean).transform.Find("Purchased").gameObject.activeSelf);

        string iap = StoreTemplate.Tem("Clean").IapId;
        WJUtils.SetInAppPurchased(iap, true); // the test plays the paying store
        try
        {
            GameObject.Find("UI Root/Store(Clone)").GetComponent<Store>().OnNotifyIapCallback(Store.PURCHASED_TAG, iap);
            StartTests.Run("frames 2");
            Assert.True(Common.IsPurchased("Clean"));
            Assert.True(GameObject.Find(Clean + "/Purchased").activeSelf);
            Assert.False(GameObject.Find("UI Root/Store(Clone)/Scroll View/Run").transform.Find("Purchased").gameObject.activeSelf);
        }
        finally { WJUtils.SetInAppPurchased(iap, false); }
    }

    [Fact]
    public void TheInfoDialogOpensInTheDeviceLanguageAndCloses()
    {
        Start(SystemLanguage.ChineseSimplified);
        Assert.Equal("name_cn", GameObject.Find("frontLayer/name").GetComponent<UISprite>().spriteName);
        Assert.NotNull(GameObject.Find("frontLayer/logo/logo@cn"));
        Assert.Null(GameObject.Find("frontLayer/logo/logo@en"));
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/info", "wait 2");
        Assert.Equal("title_cn", GameObject.Find("UI Root/InfoDialog(Clone)/title").GetComponent<UISprite>().spriteName);
        StartTests.Run("tap UI Root/InfoDialog(Clone)/ButtonClose", "wait 2");
        Assert.Null(GameObject.Find("UI Root/InfoDialog(Clone)"));
        Start();
        Assert.NotNull(GameObject.Find("frontLayer/logo/logo@en"));
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/info", "wait 2");
        Assert.Equal("title", GameObject.Find("UI Root/InfoDialog(Clone)/title").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TheSoundChoiceIsSavedAndReadBackAfterARestart()
    {
        Start();
        Assert.False(WJSound2D.Mute);
        StartTests.Run("tap UI Root/HomeToolbar(Clone)/sound");
        Assert.True(WJSound2D.Mute);
        Start(dataPath: StubEngine.DataPath);
        Assert.True(WJSound2D.Mute);
    }

    [Fact]
    public void StartLeavesHomeThroughTheLoadingForTheMainPage()
    {
        var log = Start();
        StartTests.Run("tap frontLayer/start", "wait 5");
        Assert.Equal("P101_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains("[scene] load Loading2 (Additive)", log);
        Assert.Equal(PageNumber.P201, Singleton<GameManager>.Instance.PrevPageNumber);
    }

    [Fact]
    public void AMissingTableRowGivesNoTemplate()
    {
        Assert.Null(StoreTemplate.Tem("NoSuchPack"));
        Assert.NotNull(StoreTemplate.Tem("Bubble"));
    }
}
