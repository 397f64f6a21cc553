using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The run, boss and bubble mini-games, reached from home as the game goes there.
public class P009Tests
{
    [Fact]
    public void P009RunFinishesOnceTheSongIsOverWhenThePackIsBought()
    {
        var log = StartTests.Game(PageNumber.P009, true);
        StubEngine.RunSeconds(4f);
        GameHost.Exec("tap UI Root/ClickScreen");
        Assert.DoesNotContain(log, l => l.Contains("play p009_blockAttack"));
        GameHost.Exec("trigger Art/candy Art/ItemsLayer/block");
        GameHost.Exec("tap UI Root/ClickScreen");
        Assert.Contains(log, l => l.Contains("play p009_blockAttack"));
        StubEngine.RunSeconds(3f);
        Assert.False(Singleton<GameManager>.Instance.p009Tip);
        Assert.Equal(0, GameObject.Find("Art/ItemsLayer").transform.childCount - CountDomove());
        RunToFinishPage(15f, log);
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
        Assert.Contains(log, l => l.Contains("play Common_win"));
    }

    [Fact]
    public void P010BossFallsAfterThreePartsSentBackAndAMissedPartHurtsTheCandy()
    {
        var log = StartTests.Game(PageNumber.P010, true);
        int hits = Singleton<GameManager>.Instance.P009HitTime;
        WaitForPart();
        StubEngine.RunSeconds(2f);
        Assert.Equal(hits + 1, Singleton<GameManager>.Instance.P009HitTime);
        // Each part sent back leaves its flight to the candy (it outlasts it) and breaks on the boss, hurting him once.
        for (int i = 0; i < 3; i++)
        {
            GameObject part = WaitForPart();
            GameHost.Trigger(GameObject.Find("Art/candy"), part);
            GameHost.Exec("tap UI Root/ClickScreen");
            Assert.False(part.GetComponent<CircleCollider2D>().isTrigger);
            StubEngine.RunSeconds(1.5f);
            Assert.True(part != null);
            GameHost.Collide(part, GameObject.Find("Art/monkey/body"));
            Assert.True(part == null);
            Assert.Equal(i + 1, log.FindAll(l => l.Contains("play p010_monkeyHit")).Count);
        }
        RunToFinishPage(3f, log);
        Assert.Equal(hits + 1, Singleton<GameManager>.Instance.P009HitTime);
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }

    // The level's top row holds a pair of each colour, and under each pair hang balls of other colours: the shot,
    // met left below its colour's pair, pops the three and what hung on them falls; the game goes on.
    [Fact]
    public void P011ShotPopsAGroupAndTheBallsHangingOnItFallButATooLowAimShootsNothing()
    {
        StubEngine.Seed = 2; // a start whose first ball is a colour, not a bomb
        var log = StartTests.Game(PageNumber.P011_1, true);
        StubEngine.Seed = 1;
        StubEngine.RunSeconds(3f);
        GameHost.Exec("tap Art/tutorial");
        StubEngine.RunSeconds(1f);
        Transform follower = GameObject.Find("Art/ballFollower").transform;
        Assert.Equal(1, follower.childCount);
        TouchAt(new Vector3(3, -0.2f, 0));
        StubEngine.RunSeconds(0.5f);
        Assert.Equal(1, follower.childCount);
        GameObject shot = follower.GetChild(0).gameObject;
        TouchAt(new Vector3(0, 4, 0));
        StubEngine.RunSeconds(0.5f);
        Assert.Equal(P011Ball.BallStatus.SHOOT, shot.GetComponent<P011Ball>().status);
        ShootBelowPair(shot, shot.GetComponent<P011Ball>().tag, b => b.GetComponent<P011Ball>().tag);
        var balls = GameObject.Find("Art/bobbleNode").GetComponentsInChildren<P011Ball>();
        Assert.Equal(3, balls.Count(b => b.status == P011Ball.BallStatus.DESTROY));
        Assert.InRange(balls.Count(b => b.status == P011Ball.BallStatus.FALL), 2, 3);
        StubEngine.RunSeconds(2f);
        Assert.Equal(3, log.FindAll(l => l.Contains("play p011_popOut")).Count);
        Assert.Equal(1, follower.childCount);
        Assert.NotEqual(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }

    // The shot meets the top row's left ball of its colour from the left below (the host moves no bodies).
    static void ShootBelowPair(GameObject shot, string tag, System.Func<GameObject, string> tagOf)
    {
        var target = GameObject.Find("Art/bobbleNode").GetComponentsInChildren<Transform>().Where(t => t.parent.name == "bobbleNode" && t.gameObject != shot && tagOf(t.gameObject) == tag)
            .OrderByDescending(t => System.Math.Round(t.position.y, 1)).ThenBy(t => t.position.x).First();
        shot.transform.position = target.position + new Vector3(-0.4f, -0.9f, 0);
        GameHost.Trigger(shot, target.gameObject);
    }

    // A first paid play shows the tutorial and takes no shot until it is tapped away; then an aim low to the right
    // draws its path to the right wall and back.
    [Fact]
    public void P011FirstPaidPlayStartsAfterTheTutorialTapAndAnAngledAimBouncesOffAWall()
    {
        StartTests.Game(PageNumber.P011_1, true);
        StubEngine.RunSeconds(3f);
        GameObject shot = GameObject.Find("Art/ballFollower").transform.GetChild(0).gameObject;
        TouchAt(new Vector3(0, 4, 0));
        StubEngine.RunSeconds(0.5f);
        Assert.Equal(P011Ball.BallStatus.NOT_SHOOT, shot.GetComponent<P011Ball>().status);
        GameHost.Exec("tap Art/tutorial");
        StubEngine.RunSeconds(1f);
        Assert.Null(GameObject.Find("Art/tutorial"));
        var data = new UnityEngine.EventSystems.PointerEventData(null) { position = Camera.main.WorldToScreenPoint(new Vector3(5, 1.5f, 0)), pressEventCamera = Camera.main };
        GameObject.Find("touchEventArea").GetComponent<TouchEventTrigger>().OnPointerDown(data);
        var xs = new List<float>();
        foreach (Transform dot in GameObject.Find("Art/dots").transform) xs.Add(dot.position.x);
        Assert.InRange(xs.Max(), 5f, 5.5f);
        Assert.True(xs[xs.Count - 1] < 4f);
        TouchAt(new Vector3(0, 4, 0));
        StubEngine.RunSeconds(0.5f);
        Assert.Equal(P011Ball.BallStatus.SHOOT, shot.GetComponent<P011Ball>().status);
    }

    // The aim's dots keep their spacing along the whole path, across a piece shorter than the spacing.
    [Fact]
    public void P011AimDotsKeepTheirSpacingAcrossAShortPiece()
    {
        var path = new List<Vector3> { Vector3.zero, new Vector3(1.2f, 0, 0), new Vector3(1.4f, 0, 0), new Vector3(3, 0, 0) };
        Assert.Equal(new[] { 0, 0.5, 1, 1.5, 2, 2.5, 3 }, JalroTec.LerpPath(path, 0.5f).Select(p => System.Math.Round(p.x, 3)));
    }

    // A match hits the boss, and the next round's ball comes while balls are left.
    [Fact]
    public void P012MatchHitsTheBossAndTheNextRoundBegins()
    {
        var log = StartTests.Game(PageNumber.P012, true);
        StubEngine.RunSeconds(2f);
        GameObject shot = GameObject.Find("Art/ballFollower").transform.GetChild(0).gameObject;
        TouchAt(new Vector3(0, 4, 0));
        Assert.Equal(P012Ball.BallStatus.SHOOT, shot.GetComponent<P012Ball>().status);
        ShootBelowPair(shot, shot.GetComponent<P012Ball>().tag, b => b.GetComponent<P012Ball>().tag);
        Assert.Contains(log, l => l.Contains("boss@hit"));
        StubEngine.RunSeconds(1f);
        Assert.Equal(1, GameObject.Find("Art/ballFollower").transform.childCount);
        Assert.DoesNotContain(log, l => l.Contains("play p012_bossDefeat"));
    }

    [Fact]
    public void P012BallPushedOntoAWarningLineFallsAndTheGameGoesOn()
    {
        var log = StartTests.Game(PageNumber.P012, true);
        StubEngine.RunSeconds(2f);
        GameObject ball = GameObject.Find("Art/bobbleNode").transform.GetChild(0).gameObject;
        GameHost.Trigger(GameObject.Find("Art/lines/left"), ball);
        Assert.Equal(P012Ball.BallStatus.FALL, ball.GetComponent<P012Ball>().status);
        Assert.Contains(log, l => l.Contains("line@leftLineCrush"));
        StubEngine.RunSeconds(2f);
        Assert.NotEqual(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }

    static void TouchAt(Vector3 world)
    {
        StubEngine.PointerPosition = Camera.main.WorldToScreenPoint(world);
        GameHost.Tap(GameObject.Find("touchEventArea"));
    }

    // The next part flying at the candy (its collider still a trigger: not sent back).
    static GameObject WaitForPart()
    {
        for (int i = 0; i < 200; i++, StubEngine.Step())
            foreach (var c in Object.FindObjectsOfType<CircleCollider2D>())
                if (c.name == "items" && c.isTrigger) return c.gameObject;
        throw new Xunit.Sdk.XunitException("no part thrown");
    }

    // Six parts sent back in a row light the combo's effect; a part let through then hurts the candy and puts it out.
    [Fact]
    public void P010PartLetThroughAfterASixComboPutsTheComboEffectOut()
    {
        var log = StartTests.Game(PageNumber.P010, true);
        for (int i = 0; i < 6; i++)
        {
            GameHost.Trigger(GameObject.Find("Art/candy"), WaitForPart());
            GameHost.Exec("tap UI Root/ClickScreen");
        }
        Assert.Contains("[anim] effect1 effect1@In", log);
        WaitForPart();
        StubEngine.RunSeconds(2f);
        Assert.Contains("[anim] effect1 effect1@Out", log);
    }

    // A played game ends on the finish page P021.
    static void RunToFinishPage(float seconds, List<string> log)
    {
        StubEngine.RunSeconds(seconds);
        Assert.Contains("[scene] load P021Finish (Additive)", log);
    }

    // Played before, the run skips the tip; a speed-up item runs faster for four seconds, and a block met meanwhile
    // is struck without a tap.
    [Fact]
    public void P009SpeedUpLastsFourSecondsAndStrikesBlocksByItself()
    {
        StartTests.Game(PageNumber.P009, true, () => Singleton<GameManager>.Instance.p009Tip = false);
        StubEngine.RunSeconds(6f);
        Assert.True(GameObject.Find("PBase").GetComponent<P009Run>().canMove);
        var run = GameObject.Find("PBase").GetComponent<P009Run>();
        float speed = run.runSpeed;
        var candy = GameObject.Find("Art/candy");
        var item = new GameObject("speedUp");
        item.AddComponent<BoxCollider2D>();
        GameHost.Trigger(candy, item);
        Assert.Equal(speed + 0.1f, run.runSpeed, 4);
        var block = Object.Instantiate(run.moveItem[1]);
        block.SetActive(true);
        GameHost.Trigger(candy, block);
        Assert.Equal("Domove", block.name);
        StubEngine.RunSeconds(4.1f);
        Assert.Equal(speed, run.runSpeed, 4);
    }

    // Played before and paid, the run plays song 1: its blocks and speed-up reach the hit circle on the song's beats,
    // and the run ends as the 13 s song does.
    [Fact]
    public void P009RunPlaysItsSongsBlocksToTheEnd()
    {
        var log = StartTests.Game(PageNumber.P009, true, () => Singleton<GameManager>.Instance.p009Tip = false);
        for (int i = 0; i < 200 && !log.Exists(l => l.Contains("play p009_song1")); i++) StubEngine.Step();
        float start = Time.time;
        Transform items = GameObject.Find("Art/ItemsLayer").transform, circle = GameObject.Find("Art/candy/hintcircle").transform;
        var beats = new List<string>();
        while (GameObject.Find("UI Root/FinishEffect") == null && Time.time < start + 20)
        {
            var before = new Dictionary<Transform, float>();
            foreach (Transform t in items) before[t] = t.position.x;
            StubEngine.Step();
            foreach (var kv in before)
                if (kv.Value > circle.position.x && kv.Key.position.x <= circle.position.x) beats.Add(kv.Key.name[0] + (Time.time - start).ToString("0.0"));
        }
        Assert.Equal(new[] { "b3.0", "b5.0", "b6.5", "s8.0", "b10.0", "b11.5" }, beats);
        Assert.Equal(13f, Time.time - start, 0.1f);
    }

    // A block let by unstruck hurts the candy when the next one comes: she counts the hit, is dizzy and slows down
    // for two seconds.
    [Fact]
    public void P009BlockPassedByUnstruckDizziesTheCandy()
    {
        var log = StartTests.Game(PageNumber.P009, true, () => Singleton<GameManager>.Instance.p009Tip = false);
        StubEngine.RunSeconds(6f);
        var run = GameObject.Find("PBase").GetComponent<P009Run>();
        int hits = Singleton<GameManager>.Instance.P009HitTime;
        float speed = run.runSpeed;
        GameHost.Trigger(GameObject.Find("Art/candy"), GameObject.Find("Art/ItemsLayer").transform.GetChild(0).gameObject);
        StubEngine.RunSeconds(1.5f);
        GameHost.Trigger(GameObject.Find("Art/candy"), GameObject.Find("Art/ItemsLayer").transform.GetChild(1).gameObject);
        Assert.Equal(hits + 1, Singleton<GameManager>.Instance.P009HitTime);
        Assert.Contains(log, l => l.Contains("candy aniDizzy"));
        Assert.Equal(speed - 0.035f, run.runSpeed, 4);
        StubEngine.RunSeconds(2.1f);
        Assert.Equal(speed, run.runSpeed, 4);
    }

    static int CountDomove()
    {
        int n = 0;
        foreach (Transform t in GameObject.Find("Art/ItemsLayer").transform) if (t.name == "Domove") n++;
        return n;
    }

    // The bubble grid's rules: three of a colour pop, two do not, and what then hangs from nothing falls.
    [Fact]
    public void PuzzleBobblePopsThreeOfAColourAndDropsWhatNoLongerHangs()
    {
        // Rows from the bottom: 0..2 (wide), 3..4 (narrow), 5..7 (wide, the top).
        var pb = PuzzleBobble.Create(3, true);
        string[] tags = { "yellow", "", "", "red", "", "", "", "" };
        for (int i = 0; i < tags.Length; i++)
            pb.AddOneStaticBallInfo(new PuzzleBobble.BallInfo { tag = tags[i], userData = tags[i] == "" ? null : "ball" + i, isTop = i >= 5 });
        List<object> matched = null, fell = null;
        PuzzleBobble.InsertDynamicBallInfoAction done = (p, tag, obj, m, f) => { matched = m; fell = f; };

        pb.InsertDynamicBallInfo("red", "shot1", 1, done);
        Assert.Empty(matched);
        Assert.Empty(fell);
        Assert.Equal("red", pb.ballInfosList[1].tag);

        pb.InsertDynamicBallInfo("red", "shot2", 2, done);
        Assert.Equal(new object[] { "shot2", "shot1", "ball3" }, matched.ToArray());
        Assert.Equal(new object[] { "ball0" }, fell.ToArray());
        Assert.All(pb.ballInfosList, b => Assert.True(string.IsNullOrEmpty(b.tag)));
    }
}
