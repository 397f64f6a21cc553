using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 10-12 and 23: the find games and the test scenes, started from home the way the game goes there.
public class P006Tests
{
    // Home → P007 through the loading screen, as a chosen game goes.
    static List<string> FromHome(PageNumber page)
    {
        var log = StartTests.Start("P201_Home");
        StubEngine.RunSeconds(1f);
        Singleton<GameManager>.Instance.SetGameInfo(page, GameManager.GameType.Battle);
        Singleton<GameManager>.Instance.PlayOrFinishGame();
        StubEngine.RunSeconds(4f);
        Assert.Equal(Singleton<GameManager>.Instance.GetSceneName(page), SceneManager.GetActiveScene().name);
        return log;
    }

    static string P007Wanted()
    {
        string want = GameObject.Find("UI Root/FindItemBoard/findItem").GetComponent<UISprite>().spriteName;
        return Enumerable.Range(1, 12).Select(i => "UI Root/itemLayer/pos" + i)
            .First(p => GameObject.Find(p) && GameObject.Find(p).GetComponent<UISprite>().spriteName == want);
    }

    [Fact]
    public void P007DraggingTheFiveWantedItemsOntoTheBoardFinishesTheGame()
    {
        var log = FromHome(PageNumber.P007);
        StubEngine.RunSeconds(3f);
        var find = GameObject.Find("PBase").GetComponent<P007Find>();
        string wrong = Enumerable.Range(1, 12).Select(i => "UI Root/itemLayer/pos" + i).First(p => p != P007Wanted());
        GameHost.Exec("drag " + wrong + " 667 375");
        StubEngine.RunSeconds(2f);
        Assert.Equal(0, find.findCount);
        Assert.Contains(log, l => l.Contains("p007_2"));
        Assert.Equal("itemLayer", GameObject.Find(wrong).transform.parent.name);
        for (int i = 1; i <= 5; i++)
        {
            GameHost.Exec("drag " + P007Wanted() + " 0 0");
            StubEngine.RunSeconds(3f);
        }
        Assert.Equal(5, find.findCount);
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
        Assert.Contains(log, l => l.Contains("CheckIsFinishTimelineFinish Finish"));
    }

    static string P008RightBoy(List<string> log) =>
        "Art/boy" + (int.Parse(log.FindLast(l => l.Contains("theRightBoyNo:")).Split(':').Last()) + 1);

    [Fact]
    public void P008TappingTheRememberedBoyFiveTimesFinishesAndAWrongBoyCostsNoItem()
    {
        var log = FromHome(PageNumber.P008);
        StubEngine.RunSeconds(2f);
        string right = P008RightBoy(log);
        GameHost.Exec("tap " + (right == "Art/boy1" ? "Art/boy2" : "Art/boy1"));
        StubEngine.RunSeconds(12f);
        Assert.Contains(log, l => l.Contains("false boy"));
        Assert.Contains(log, l => l.Contains("Monster_laugh"));
        Assert.False(GameObject.Find("UI Root/item1").transform.Find("correct").gameObject.activeSelf);
        for (int i = 1; i <= 5; i++)
        {
            GameHost.Exec("tap " + P008RightBoy(log));
            StubEngine.RunSeconds(12f);
            Assert.True(GameObject.Find("UI Root/item" + i + "/correct").activeSelf);
        }
        Assert.Contains(log, l => l.Contains("game finish"));
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }

    [Fact]
    public void TestNpcShowsAModelAndChangesItsClothes()
    {
        StartTests.Start("TestNpc");
        GameHost.Exec("tap UI Root/changeNpc");
        var model = GameObject.Find("UI Root/Panel").transform.GetChild(0).GetComponent<NpcModel>();
        Assert.Equal(Vector3.one * 100, model.transform.localScale);
        GameHost.Exec("tap UI Root/changeCloth");
        var slots = model.GetComponent<NpcBase>().mSlotFiles;
        Assert.Equal("change/cloth/cloth" + model.mClothNo, slots["cloth"]);
        Assert.StartsWith("change/eye/eye", slots["eye"]);
    }

    [Fact]
    public void P006WaitsLockedWhileTheCleanPackIsUnpaid()
    {
        var log = FromHome(PageNumber.P006);
        StubEngine.RunSeconds(12f);
        Assert.Contains(log, l => l.StartsWith("[sdk] IsInAppPurchased(\"lb20180518sccleanpack2\""));
        Assert.True(GameObject.Find("PBase").GetComponent<P006>().IsGameLock());
        Assert.True(GameObject.Find("UI Root/bar").activeSelf);
        Assert.Contains(log, l => l.StartsWith("[log] PathConfig:"));
        Assert.NotEqual(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }
}
