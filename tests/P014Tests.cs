/*
 * Runs the P015 and P014 paper pages, the P021 finish page loaded over them and the P031 costume
 * page through StartTests command scripts. It then checks scene loads in the log, PNG files under
 * StubEngine.DataPath, textures read back through CandyUtils, and PlayerPrefs keys. A photo goes
 * from GameManager's last snapshot to named paper textures, then from P014's side photo onto its
 * paper, and from there to P015's paper. The order of the hold, trigger and release commands
 * decides whether a photo lands. The helpers wrap the check for reaching the main page, an icon's
 * correct mark, and a texture's file path.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The paper and photo pages, the finish page loaded over them and the costume page, through the host's scenes and commands.
public class P014Tests
{
    /// <summary>
    /// Runs the clock for the given seconds, then requires a Single-mode load of P101_Main anywhere
    /// in the log.
    /// </summary>
    static void RunToMain(List<string> log, float seconds)
    {
        StubEngine.RunSeconds(seconds);
        Assert.Contains("[scene] load P101_Main (Single)", log);
    }

    /// <summary>
    /// True when the correct child of framePanel's icon with this number is active, which marks the
    /// part being worn.
    /// </summary>
    static bool Correct(int icon) => CandyUtils.FindGameObject("framePanel", "icon" + icon).FindGameObjectByName("correct").activeSelf;

    /// <summary>
    /// Full path of a named paper texture's PNG under the stub data folder.
    /// </summary>
    static string Paper(string name) => Path.Combine(StubEngine.DataPath, name + ".png");

    [Fact]
    public void P015WaitsForTheSnapshotThenFinishesOnP021WhichKeepsThePhotoForThePaper()
    {
        var log = StartTests.Start("P015Makepaper");
        Singleton<GameManager>.Instance.TempHeartNum = 0; // a first finish: one heart
        // While the snapshot popup is still open, Next does not load P021.
        StartTests.Run("wait 6", "tap UI Root/GameMenu/camera", "wait 1", "tap UI Root/NextBtn/Next", "wait 2");
        Assert.DoesNotContain(log, l => l.Contains("load P021Finish"));
        StartTests.Run("tap UI Root/Snapshot/Buttons/ButtonClose", "wait 1", "tap UI Root/NextBtn/Next", "wait 2");
        Assert.Contains("[scene] load P021Finish (Additive)", log);
        // P021 is loaded additively, so the active scene stays P015Makepaper.
        Assert.Equal("P015Makepaper", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("FinishUiRoot/Screen_Center/heart1").activeSelf);
        // The Paper button writes both PaperTexture1 and PaperTexture21 within 1.5 s.
        StartTests.Run("tap FinishUiRoot/Screen_Center/Paper", "wait 1.5");
        Assert.True(File.Exists(Paper("PaperTexture1")) && File.Exists(Paper("PaperTexture21")));
        StartTests.Run("tap FinishUiRoot/Screen_TopRight/NextBtn/Next");
        RunToMain(log, 8);
        // Leaving P021 for the main page records firstFinishGame as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("firstFinishGame"));
    }

    // Next tapped as soon as it shows finishes the page too.
    [Fact]
    public void P015NextTappedAsSoonAsItShowsFinishes()
    {
        var log = StartTests.Start("P015Makepaper");
        StartTests.Run("wait 5.1", "tap UI Root/NextBtn/Next", "wait 2");
        Assert.Contains("[scene] load P021Finish (Additive)", log);
    }

    [Fact]
    public void P014PutsADroppedPhotoOnThePaperScaledAndSendsAMissBack()
    {
        var log = StartTests.Start("P201_Home");
        var gm = Singleton<GameManager>.Instance;
        var photo = new Texture2D(600, 338);
        var pixels = photo.GetPixels();
        // GetPixels returns rows of 600, so i % 600 is the column: columns 0 to 299 are red and
        // 300 to 599 are blue.
        for (int i = 0; i < pixels.Length; i++) pixels[i] = i % 600 < 300 ? Color.red : Color.blue;
        photo.SetPixels(pixels);
        gm.lastSnapShotNoWatermark = photo;
        gm.SaveTextureToPaper();
        LoadingScene.GotoScene(gm.GetSceneName(PageNumber.P014), "Loading2");
        StubEngine.RunSeconds(5);
        Assert.Equal("P014Makepaper1", SceneManager.GetActiveScene().name);

        // With no trigger on the paper slot, the release sends the photo back to ph1 and writes no
        // PaperTexture6.
        StartTests.Run("hold UI Root/photos/ph1/PaperTexture21 300 300", "release UI Root/TouchPar/PaperTexture21", "wait 1");
        Assert.Equal("ph1", GameObject.Find("PaperTexture21").transform.parent.name);
        Assert.False(File.Exists(Paper("PaperTexture6")));

        // The trigger between the paper slot and the held photo, before the release, is what makes
        // the photo land.
        StartTests.Run("hold UI Root/photos/ph1/PaperTexture21 367 75", "trigger paper/now/type0/pos UI Root/TouchPar/PaperTexture21",
            "release UI Root/TouchPar/PaperTexture21", "wait 1");
        Assert.NotNull(GameObject.Find("paper/now/type0/pos/PaperTexture6"));
        // When the photo lands, PaperTexture21's file is removed, PaperTexture26 keeps the 600 px
        // source and PaperTexture6 is the scaled copy.
        Assert.False(File.Exists(Paper("PaperTexture21")));
        Assert.Equal(600, CandyUtils.GetTextureFrom("PaperTexture26").width);
        Texture2D kept = CandyUtils.GetTextureFrom("PaperTexture6");
        // The copy is 300 by 168, made from 600 by 338. Pixel x 10 is red and x 290 is blue, so
        // the whole width was scaled down; a crop of the left 300 columns would be all red.
        Assert.Equal(300, kept.width);
        Assert.Equal(168, kept.height);
        Assert.Equal(Color.red, kept.GetPixel(10, 80));
        Assert.Equal(Color.blue, kept.GetPixel(290, 80));

        // Tapping the placed photo opens the popup on the full 600 px texture.
        StartTests.Run("tap paper/now/type0/pos/PaperTexture6", "wait 1");
        Assert.Equal(600, GameObject.Find("UI Root/photoLayer/SnapshotBg/SnapshotTexture").GetComponent<UITexture>().mainTexture.width);
        StartTests.Run("tap UI Root/photoLayer/SnapshotBg/ButtonClose", "wait 1", "tap UI Root/NextBtn/Next", "wait 2");
        Assert.Contains("[scene] load P021Finish (Additive)", log);
    }

    [Fact]
    public void P031WearsTheChosenClothIgnoresTheOneWornAndGoesBackToMain()
    {
        var log = StartTests.Start("P031Costume");
        // Opening the cloth frame marks icon1 as the part worn and lists cloth3 on icon3.
        StartTests.Run("wait 1.5", "tap framePanel/frameLayer/cloth", "wait 1.5");
        Assert.True(Correct(1));
        Assert.Equal("cloth3", GameObject.Find("framePanel/frameLayer/frameLeft/icons/icon3").GetComponent<UISprite>().spriteName);
        // Tapping the icon already worn gives no candy happy trigger.
        StartTests.Run("tap framePanel/frameLayer/frameLeft/icons/icon1");
        Assert.DoesNotContain(log, l => l.Contains("candy trigger happy"));
        StartTests.Run("tap framePanel/frameLayer/frameLeft/icons/icon3");
        // Choosing icon3 saves candy_clothNo as 3, swaps the candy's cloth sprite and moves the
        // mark from icon1 to icon3.
        Assert.Equal(3, PlayerPrefs.GetInt("candy_clothNo"));
        Assert.Equal("cloth3", GameObject.Find("bgPanel/candy/cloth").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Correct(3));
        Assert.False(Correct(1));
        StartTests.Run("tap UI Root/NextBtn/Next");
        RunToMain(log, 6);
    }

    // A photo kept from the snapshot popup's Paper button is a side photo on P014; put on its paper there, P015's paper shows it too.
    [Fact]
    public void APhotoKeptFromTheSnapshotPopupShowsOnP014sPaperAndOnP015s()
    {
        StartTests.Start("P015Makepaper");
        StartTests.Run("wait 6", "tap UI Root/GameMenu/camera", "wait 1", "tap UI Root/Snapshot/Buttons/ButtonPaper", "wait 1.5");
        // The scene command switches straight to P014Makepaper1, where the kept photo is ph1's
        // PaperTexture21.
        StartTests.Run("scene P014Makepaper1", "wait 1", "hold UI Root/photos/ph1/PaperTexture21 667 375",
            "trigger paper/now/type0/pos UI Root/TouchPar/PaperTexture21", "release UI Root/TouchPar/PaperTexture21", "wait 1");
        Assert.NotNull(GameObject.Find("paper/now/type0/pos/PaperTexture6"));
        StartTests.Run("scene P015Makepaper", "wait 6");
        var photo = GameObject.Find("UI Root/paperLayer/paper/now/type0/pos").GetComponentInChildren<UI2DSprite>();
        // Compares the P015 sprite's pixels one by one with those of the saved PaperTexture6.
        Assert.Equal(CandyUtils.GetTextureFrom("PaperTexture6").GetPixels(), photo.sprite2D.texture.GetPixels());
    }

    // With the frame open, another type's button reopens it on that type's icons; Random wears free parts.
    [Fact]
    public void P031SwitchesTypeWithTheFrameOpenAndRandomWearsFreeParts()
    {
        StartTests.Start("P031Costume");
        StartTests.Run("wait 1.5", "tap framePanel/frameLayer/cloth", "wait 1.5", "tap framePanel/frameLayer/hat", "wait 1.5");
        Assert.Equal("hat3", GameObject.Find("framePanel/frameLayer/frameLeft/icons/icon3").GetComponent<UISprite>().spriteName);
        Assert.True(Correct(1));
        StartTests.Run("tap framePanel/frameLayer/frameLeft/icons/icon3");
        Assert.Equal(3, PlayerPrefs.GetInt("candy_hatNo"));
        Assert.Equal("hat3", GameObject.Find("bgPanel/candy/hat").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Correct(3));
        // Choosing a hat writes only candy_hatNo; candy_clothNo is still absent.
        Assert.False(PlayerPrefs.HasKey("candy_clothNo"));
        StartTests.Run("tap UI Root/Screen_TopLeft/Random");
        // For cloth, item and head, Random must save a number whose "31:candy_type:no" key has
        // LockType NONE.
        foreach (var type in new[] { "cloth", "item", "head" })
        {
            int no = PlayerPrefs.GetInt("candy_" + type + "No");
            Assert.Equal(CandyUtils.LockType.NONE, CandyUtils.GetLockType($"31:candy_{type}:{no}"));
        }
        // The cloth sprite's name follows the saved cloth number.
        Assert.Equal("cloth" + PlayerPrefs.GetInt("candy_clothNo"), GameObject.Find("bgPanel/candy/cloth").GetComponent<SpriteRenderer>().sprite.name);
    }
}
