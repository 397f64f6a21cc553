/*
 * Plays the fly games P001 and P002 by setting GameManager flags before the scene starts, then
 * driving it with taps, waits and collider triggers. Assertions read the game components' step and
 * status fields, UI objects and log lines. Every wait loop has a fixed cap, so a stuck game fails
 * an assertion instead of hanging.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The fly games P001 and P002, started and played through the host's script commands.
public class P001Tests
{
    /// <summary>
    /// Sets the lesson flag and the page as a Battle game in the before-start hook, so the scene
    /// reads them on its first frame.
    /// </summary>
    static List<string> Start(string scene, PageNumber page, bool learning = true) => StartTests.Start(scene, before: () =>
    {
        GameManager.Instance.p001NeedLearning = learning;
        GameManager.Instance.SetGameInfo(page, GameManager.GameType.Battle);
    });

    static void Run(params string[] script) => StartTests.Run(script);

    static float CandyX => GameObject.Find("Art/candyLayer").transform.position.x;

    [Fact]
    public void P001FromHomeThroughTheLessonsToTheUfoAndOnToTheFinishPage()
    {
        var log = Start("P201_Home", PageNumber.P001);
        StubEngine.RunSeconds(1f);
        // P001 is started from home the way the toolbar would. After four seconds the fly scene is
        // active.
        GameManager.Instance.PlayOrFinishGame();
        StubEngine.RunSeconds(4f);
        Assert.Equal("P001Fly1", SceneManager.GetActiveScene().name);
        var fly = GameObject.Find("PBase").GetComponent<P001Fly>();
        // Entering the game clears the lesson flag, so a second game skips the lessons.
        Assert.False(GameManager.Instance.p001NeedLearning);
        Run("wait 3");
        var circle = GameObject.Find("UI Root/circleTip").GetComponent<UISprite>(); // the first lesson's turning hint
        bool turned = false;
        // Steps up to 30 frames and records whether the hint was ever both mostly visible and
        // rotated, because it animates.
        for (int i = 0; i < 30; i++, StubEngine.Step()) turned |= circle.alpha > 0.8f && circle.transform.localEulerAngles.z != 0;
        Assert.True(turned);
        // A tap in the first lesson hides the hint at once and moves on to the second lesson.
        Run("tap Art/Game");
        Assert.Equal(0f, circle.alpha);
        Assert.Equal(P001Fly.P001GameStep.Learning2, fly.mGameStep);
        Run("wait 4");
        Assert.True(GameObject.Find("UI Root/tips2Text").activeSelf);
        Run("tap Art/Game", "wait 3");
        Assert.Equal(P001Fly.P001GameStep.Fly, fly.mGameStep);
        // Taps about once a second, at most eight times, until the flight ends.
        for (int i = 0; i < 8 && fly.mGameStep == P001Fly.P001GameStep.Fly; i++) Run("tap Art/Game", "wait 1");
        Assert.Equal(P001Fly.P001GameStep.FlyEnd, fly.mGameStep);
        Assert.Equal(1f, GameObject.Find("UI Root/progressbar2").GetComponent<UISprite>().fillAmount, 3);
        Assert.True(GameObject.Find("UI Root/FinishEffect").activeSelf);
        // After the finish effect, a tap lets the candy out. The hit-count event and the additive
        // finish page follow.
        Run("wait 2.5", "tap Art/Game");
        Assert.Equal(P001Fly.P001GameStep.CandyOut, fly.mGameStep);
        Run("wait 2.5");
        Assert.Contains(log, l => l.StartsWith("[sdk] UmengEvent(\"p001hitcount\", \"level"));
        Assert.Contains("[scene] load P021Finish (Additive)", log);
    }

    // A game other than the paper pages ends on P021 too: its clip coming in slides the game's Next in; Next saves the heart and goes back.
    [Fact]
    public void P001EndsOnTheFinishPageWhoseNextSlidesInSavesTheHeartAndGoesBack()
    {
        Start("P001Fly1", PageNumber.P001, false);
        var fly = GameObject.Find("PBase").GetComponent<P001Fly>();
        Run("wait 3");
        for (int i = 0; i < 8 && fly.mGameStep == P001Fly.P001GameStep.Fly; i++) Run("tap Art/Game", "wait 1");
        Run("wait 2.5", "tap Art/Game");
        while (!GameObject.Find("FinishUiRoot")) StubEngine.Step();
        var next = GameObject.Find("FinishUiRoot/Screen_TopRight/NextBtn").transform;
        // Next starts 200 units up and has slid to 0 within 1.5 s.
        Assert.Equal(200f, next.localPosition.y, 1);
        Run("wait 1.5");
        Assert.Equal(0f, next.localPosition.y, 1);
        Run("tap FinishUiRoot/Screen_TopRight/NextBtn/Next", "wait 8");
        // Next saved one heart and returned to the main page.
        Assert.Equal(1, GameManager.Instance.GetHeartNum());
        Assert.Equal("P101_Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void P001AfterTheFirstGameStartsFlyingWithoutTheLessons()
    {
        Start("P001Fly1", PageNumber.P001, false);
        var fly = GameObject.Find("PBase").GetComponent<P001Fly>();
        Run("wait 3");
        Assert.Equal(P001Fly.P001GameStep.Fly, fly.mGameStep);
        Assert.Null(GameObject.Find("UI Root/tips1Text"));
        Assert.Equal(0f, fly.learningRoadLength);   // no lesson obstacles laid
    }

    [Fact]
    public void P001HittingASignStopsTheCandyForASecondButNotUnderTheSpeedupShield()
    {
        Start("P001Fly1", PageNumber.P001);
        Run("wait 3", "tap Art/Game", "wait 4", "tap Art/Game", "wait 0.5");
        // Triggers the candy's collider against the sign board. The hit is counted and the board's
        // collider is switched off, so the same sign cannot count twice.
        Run("trigger Art/candyLayer/candy Art/Game/Level/sign/board");
        Assert.Equal(1, GameManager.Instance.P001HitTime);
        Assert.False(GameObject.Find("Art/Game/Level/sign/board").GetComponent<BoxCollider2D>().enabled);
        float x = CandyX;
        Run("wait 0.9");
        // 0.9 s after the hit the candy has not moved.
        Assert.Equal(x, CandyX, 3);
        Run("tap Art/Game", "wait 0.5");
        Assert.True(CandyX > x);

        // the speedup gives a shield: the next sign does no harm
        Run("wait 3");
        // Collecting the star removes the speedup object. The next sign hit leaves the count at 1.
        GameHost.Exec("trigger Art/candyLayer/candy Art/Game/Level/speedup/star");
        Assert.Null(GameObject.Find("Art/Game/Level/speedup"));
        Run("trigger Art/candyLayer/candy Art/Game/Level/sign/board");
        Assert.Equal(1, GameManager.Instance.P001HitTime);
    }

    [Fact]
    public void P002TutorialOnceThenTheUfoShootsUntilItFliesAwayAndTheFinishPageLeadsOn()
    {
        var log = Start("P002Fly2", PageNumber.P002);
        var fly = GameObject.Find("PBase").GetComponent<P002Fly>();
        Run("wait 2.5");
        Assert.True(GameObject.Find("UI Root/tutorial").activeSelf);
        Run("tap UI Root/tutorial", "wait 2.5");
        Assert.Equal(P002Fly.FlyStatus.Play, fly.currentStatus);
        // One icecream hit and 12 s later the UFO has finished, having fired 5 bullets.
        Run("trigger Art/candy Art/icecream1", "wait 12");
        Assert.Equal(P002Fly.FlyStatus.Finish, fly.currentStatus);
        Assert.Equal(5, fly.mBulletList.Count);
        Run("wait 4");
        Assert.Equal("P002Finish", SceneManager.GetActiveScene().name);
        Run("wait 2");
        Assert.Contains("[scene] load P021Finish (Additive)", log);
        Assert.Equal(GameManager.GameStatus.Finish, GameManager.Instance.GetGameInfo().gameStatus);

        // the second game skips the tutorial
        GameHost.Exec("scene P002Fly2");
        Run("wait 2.5");
        Assert.Null(GameObject.Find("UI Root/tutorial"));
        Assert.NotNull(GameObject.Find("UI Root/BossInEffect"));
    }

    [Fact]
    public void P002ABallHitBombsItClearsTheOthersAndBlocksTouchForAMoment()
    {
        var log = Start("P002Fly2", PageNumber.P002);
        Run("wait 2.5", "tap UI Root/tutorial", "wait 5.5");
        var ball1 = GameObject.Find("Art/ball1");
        // Hitting ball2 makes the boss play its happy animation and turns off touch input. Only
        // ball2's collider goes off at once; seven frames later ball1's has gone too.
        GameHost.Exec("trigger Art/candy Art/ball2");
        Assert.Contains("[spine] UfoBoss aniHappy", log);
        Assert.False(GameObject.Find("Art/Game").GetComponent<NGUIEventDelegate>().enabled);
        Assert.False(GameObject.Find("Art/ball2").GetComponent<Collider2D>().enabled);
        Assert.True(ball1.GetComponent<Collider2D>().enabled);
        Run("frames 7");
        Assert.False(ball1.GetComponent<Collider2D>().enabled);
        Run("wait 0.5");
        // Touch input returns half a second later.
        Assert.True(GameObject.Find("Art/Game").GetComponent<NGUIEventDelegate>().enabled);
    }

    // The house level bar (LevelUI over LevelTemplate): a flown heart counts toward the level; a full bar plays the level-up effect;
    // a heart given a delay flies after it.
    [Fact]
    public void LevelUIFillsTheBarFromTheLevelTableAndShowsTheLevelUpWhenFull()
    {
        Start("P001Fly1", PageNumber.P001);
        PlayerPrefs.SetInt("LevelUpNum", 3);
        PlayerPrefs.SetInt("HeartNum", 7);
        // Builds the level UI hierarchy from path-and-component lines, with LevelUI and an
        // Animator on the layer root. LevelUI then reads the saved level and heart counts set just
        // above.
        var ui = Kit.Build(@"
LevelUILayer/levelboard/icon : UISprite
LevelUILayer/levelboard/progress : UISprite
LevelUILayer/levelboard/num : UILabel
LevelUILayer/levelboard/star : UISprite
LevelUILayer/P911_levelup : ParticleSystem
LevelUILayer : Animator LevelUI").GetComponent<LevelUI>();
        var bar = GameObject.Find("LevelUILayer/levelboard/progress").GetComponent<UISprite>();
        Assert.Equal(0.75f, bar.fillAmount, 3);   // 3 of the 4 hearts from level 1 to 2
        // AddHeart returns the flight time t. A second heart given a delay of t lands at 2t.
        float t = ui.AddHeart(Vector3.zero, 1);
        Assert.Equal(2 * t, ui.AddHeart(Vector3.zero, 1, t), 3);
        StubEngine.RunSeconds(t + 0.2f);
        // Once the first heart lands, the level and heart label go up, the bar is full and the
        // level-up particles play. The delayed heart brings the label to 9.
        Assert.Equal(4, GameManager.Instance.GetLevelUpNum());
        Assert.Equal("8", GameObject.Find("LevelUILayer/levelboard/num").GetComponent<UILabel>().text);
        Assert.Equal(1f, bar.fillAmount, 3);
        Assert.True(GameObject.Find("LevelUILayer/P911_levelup").GetComponent<ParticleSystem>().isPlaying);
        StubEngine.RunSeconds(t);
        Assert.Equal("9", GameObject.Find("LevelUILayer/levelboard/num").GetComponent<UILabel>().text);
    }
}
