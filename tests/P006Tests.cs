/*
 * Drives the P007 find game, the P008 boy-matching game, the TestNpc scene and the P006
 * snake-stroking game through StartTests, the stepped StubEngine clock and GameHost text commands.
 * Each test then checks log lines, component fields and the scene tree. The helpers P007Wanted,
 * P008RightBoy and StrokeTheSnake read the live scene on every call, so they can be re-run between
 * rounds as the scene changes. StrokeTheSnake also paces itself by counting p006_vo03 log lines,
 * so its round argument must match how many strokes the page has already asked for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The find games and the test scenes, started from home the way the game goes there.
public class P006Tests
{
    /// <summary>
    /// Reads the board's sprite name and returns the first of the twelve slot paths holding the
    /// same sprite. A path that no longer resolves fails Unity's implicit bool check and is
    /// skipped, and First throws if no slot matches.
    /// </summary>
    static string P007Wanted()
    {
        string want = GameObject.Find("UI Root/FindItemBoard/findItem").GetComponent<UISprite>().spriteName;
        return Enumerable.Range(1, 12).Select(i => "UI Root/itemLayer/pos" + i)
            .First(p => GameObject.Find(p) && GameObject.Find(p).GetComponent<UISprite>().spriteName == want);
    }

    [Fact]
    public void P007DraggingTheFiveWantedItemsOntoTheBoardFinishesTheGame()
    {
        var log = StartTests.Game(PageNumber.P007);
        StubEngine.RunSeconds(3f);
        var find = GameObject.Find("PBase").GetComponent<P007Find>();
        // The miss target is pos1, or pos2 when pos1 is the wanted slot.
        string wrong = Enumerable.Range(1, 12).Select(i => "UI Root/itemLayer/pos" + i).First(p => p != P007Wanted());
        GameObject.Find("UI Root/FindItemBoard/findItem").transform.position = new Vector3(1, 0.5f, 0);
        GameHost.Exec("drag " + wrong + " 667 375");
        StubEngine.RunSeconds(2f);
        // A miss counts nothing, logs p007_2 and leaves the item under itemLayer.
        Assert.Equal(0, find.findCount);
        Assert.Contains(log, l => l.Contains("p007_2"));
        Assert.Equal("itemLayer", GameObject.Find(wrong).transform.parent.name);
        // After the miss the hand shows the way from the wanted item to the board, until the next touch.
        var hand = GameObject.Find("UI Root/hand").GetComponent<FingerMoveTip>();
        Assert.Equal(GameObject.Find(P007Wanted()).transform.position, hand.startPos);
        Vector3 board = GameObject.Find("UI Root/FindItemBoard/findItem").transform.position;
        bool shown = false;
        // The check runs before each Step, for at most 150 frames. The |= keeps shown true once
        // the hand has been within 0.01 of the board while its alpha was above 0.8.
        for (int i = 0; i < 150; i++, StubEngine.Step()) shown |= (hand.transform.position - board).magnitude < 0.01f && hand.GetComponent<UISprite>().alpha > 0.8f;
        Assert.True(shown);
        // P007Wanted is evaluated again each round, so every drag uses whichever slot matches the
        // board at that moment; the drag itself sets the hand's alpha to exactly 0 before any time
        // passes.
        for (int i = 1; i <= 5; i++)
        {
            GameHost.Exec("drag " + P007Wanted() + " 0 0");
            Assert.Equal(0f, hand.GetComponent<UISprite>().alpha);
            StubEngine.RunSeconds(3f);
        }
        Assert.Equal(5, find.findCount);
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
        Assert.Contains(log, l => l.Contains("CheckIsFinishTimelineFinish Finish"));
    }

    // The scan layer's looping clip sounds its scan while the board shows.
    [Fact]
    public void P007TheBoardScansWithItsSound()
    {
        var log = StartTests.Game(PageNumber.P007);
        StubEngine.RunSeconds(5f);
        Assert.Contains("[audio] play p007_scan", log);
    }

    // The one boy whose face (eye, hair, mouth, nose) is the face on the board.
    static string P008RightBoy() => new[] { "Art/boy1", "Art/boy2", "Art/boy3" }.Single(boy =>
        new[] { "eye", "hair", "mouth", "nose" }.All(slot => GameObject.Find(boy).GetComponent<NpcBase>().mSlotFiles[slot]
            .EndsWith("/" + GameObject.Find("UI Root/face/" + slot).GetComponent<UISprite>().spriteName)));

    [Fact]
    public void P008TappingTheRememberedBoyFiveTimesFinishesAndAWrongBoyCostsNoItem()
    {
        var log = StartTests.Game(PageNumber.P008);
        StubEngine.RunSeconds(2f);
        string right = P008RightBoy();
        // The wrong tap goes to boy1, or to boy2 when boy1 is the right one.
        GameHost.Exec("tap " + (right == "Art/boy1" ? "Art/boy2" : "Art/boy1"));
        StubEngine.RunSeconds(12f);
        // A wrong boy logs "false boy" and Monster_laugh but leaves item1's correct mark off.
        Assert.Contains(log, l => l.Contains("false boy"));
        Assert.Contains(log, l => l.Contains("Monster_laugh"));
        Assert.False(GameObject.Find("UI Root/item1").transform.Find("correct").gameObject.activeSelf);
        // Round i must switch on item i's correct mark, so the five marks fill in order from 1 to
        // 5.
        for (int i = 1; i <= 5; i++)
        {
            GameHost.Exec("tap " + P008RightBoy());
            StubEngine.RunSeconds(12f);
            Assert.True(GameObject.Find("UI Root/item" + i + "/correct").activeSelf);
        }
        Assert.Contains(log, l => l.Contains("game finish"));
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }

    // The "which boy?" bubble: grows in, wobbles, shrinks away, comes back after its rest, and a tap on a boy hides it.
    [Fact]
    public void P008BubbleTipWobblesHidesAndReturnsUntilABoyIsTapped()
    {
        StartTests.Game(PageNumber.P008);
        // transform.Find is used because GameObject.Find returns only active objects, and the
        // bubble stays inactive until it first shows.
        var bubble = GameObject.Find("UI Root").transform.Find("bubble");
        // Steps at most 300 frames until the bubble first appears, so the timings below count from
        // its showing.
        for (int i = 0; i < 300 && !bubble.gameObject.activeSelf; i++) StubEngine.Step();
        StubEngine.RunSeconds(0.3f);
        Assert.Equal(1f, bubble.localScale.x, 2);
        Assert.NotEqual(0f, bubble.localEulerAngles.z, 1);
        // At 2.9 s after showing, the bubble is gone; 3.1 s later, at 6.0 s, it is back.
        StubEngine.RunSeconds(2.6f);
        Assert.False(bubble.gameObject.activeSelf);
        StubEngine.RunSeconds(3.1f);
        Assert.True(bubble.gameObject.activeSelf);
        // A tap hides the bubble in the same frame and resets its rotation. It is still hidden 4 s
        // later, longer than the 3.1 s gap seen before.
        GameHost.Exec("tap " + P008RightBoy());
        Assert.False(bubble.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, bubble.eulerAngles);
        StubEngine.RunSeconds(4f);
        Assert.False(bubble.gameObject.activeSelf);
    }

    [Fact]
    public void TestNpcShowsAModelAndChangesIt()
    {
        StartTests.Start("TestNpc");
        GameHost.Exec("tap UI Root/changeNpc");
        // Keeps the first model so its destruction can be checked after the second change.
        var model = GameObject.Find("UI Root/Panel").transform.GetChild(0).GetComponent<NpcModel>();
        GameHost.Exec("tap UI Root/changeCloth");
        GameHost.Exec("tap UI Root/changeNpc");
        // Unity's overloaded == reports a destroyed object as null even though the C# reference is
        // not null, which Assert.Null would miss.
        Assert.True(model == null);
        Assert.NotNull(GameObject.Find("UI Root/Panel").transform.GetChild(0).GetComponent<NpcModel>());
    }

    [Fact]
    public void P006WaitsLockedAndRefusesStrokesWhileTheCleanPackIsUnpaid()
    {
        // Started without the second argument that the finishing P006 tests pass as true.
        var log = StartTests.Game(PageNumber.P006);
        StubEngine.RunSeconds(12f);
        Assert.True(GameObject.Find("UI Root/SceneLockPanel(Clone)").activeInHierarchy);
        // The count before the tap shows that the lock tap adds exactly one Store.
        int stores = Object.FindObjectsOfType<Store>().Length;
        GameHost.Exec("tap UI Root/SceneLockPanel(Clone)/lock");
        Assert.Equal(stores + 1, Object.FindObjectsOfType<Store>().Length);
        Assert.True(GameObject.Find("PBase").GetComponent<P006>().IsGameLock());
        Assert.True(GameObject.Find("UI Root/bar").activeSelf);
        Assert.Contains(log, l => l.StartsWith("[log] PathConfig:"));
        // A full stroke while locked draws no line, logs no Finished and leaves the status short
        // of Finish.
        StrokeTheSnake(log, 1);
        Assert.DoesNotContain(log, l => l == "[log] Finished");
        Assert.Empty(JalroTec.GetChildrenByName(GameObject.Find("mainHouse/junkNode").transform, "line"));
        Assert.NotEqual(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
        StartTests.Run("tap UI Root/GameMenu/home", "wait 4");
        Assert.Equal("P101_Main", SceneManager.GetActiveScene().name);
    }

    // Waits until the snake has crawled to its next place (the page asks for the stroke), then strokes it head to tail.
    static void StrokeTheSnake(List<string> log, int round, int tailSteps = 2)
    {
        // Steps until the log holds at least round copies of p006_vo03, for at most 900 frames.
        // Round 3 waits for the third copy, and a round already reached returns at once.
        for (int i = 0; i < 900 && log.Count(l => l.Contains("p006_vo03")) < round; i++) StubEngine.Step();
        var head = GameObject.Find("mainHouse/junkNode/snakeHead(Clone)");
        var cam = Camera.main;
        // The stroke ends at junkNode child 15 + tailSteps: index 17 with the default of 2, or
        // index 16 with 1.
        Vector3 tail = GameObject.Find("mainHouse/junkNode").transform.GetChild(15 + tailSteps).position;
        // The drag takes a screen-space offset, so both ends go through WorldToScreenPoint;
        // assigning to Vector2 drops the z.
        Vector2 delta = cam.WorldToScreenPoint(tail) - cam.WorldToScreenPoint(head.transform.position);
        GameHost.Exec($"drag mainHouse/junkNode/snakeHead(Clone) {delta.x} {delta.y}");
    }

    // Each stroke's sparkle effect destroys itself once played.
    [Fact]
    public void P006StrokingTheSnakeFiveTimesFromHeadToTailFinishesTheGame()
    {
        var log = StartTests.Game(PageNumber.P006, true);
        for (int round = 1; round <= 5; round++)
        {
            StrokeTheSnake(log, round);
            Assert.Equal(round, log.Count(l => l == "[log] Finished"));
            Assert.NotNull(GameObject.Find("Art/p005_correctsmall(Clone)"));
            StubEngine.RunSeconds(1f);
            // m_HitCount counts down as 5 minus the round: 4 after round 1, 0 after round 5.
            Assert.Equal(5 - round, GameObject.Find("PBase").GetComponent<P006>().m_HitCount);
            StubEngine.RunSeconds(1.6f);
            Assert.Null(GameObject.Find("Art/p005_correctsmall(Clone)"));
        }
        StubEngine.RunSeconds(12f);
        Assert.Contains(log, l => l == "[log] GameFinish");
        Assert.Equal(GameManager.GameStatus.Finish, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }

    // Half a stroke draws its line but hits nothing; a new touch on the head takes it back; the snake then crawls
    // away and a line left is wiped.
    [Fact]
    public void P006AStrokeThatStopsHalfwayHitsNothingAndTheSnakeMovesOn()
    {
        var log = StartTests.Game(PageNumber.P006, true);
        StrokeTheSnake(log, 1, 1);
        var junk = GameObject.Find("mainHouse/junkNode").transform;
        Assert.DoesNotContain(log, l => l == "[log] Finished");
        Assert.Single(JalroTec.GetChildrenByName(junk, "line"));
        GameHost.Exec("tap mainHouse/junkNode/snakeHead(Clone)");
        // One Step is needed because Unity's Destroy takes effect at the end of the frame.
        StubEngine.Step();
        Assert.Empty(JalroTec.GetChildrenByName(junk, "line"));
        // Round stays 1 because the first p006_vo03 line is already logged, so this stroke starts
        // at once.
        StrokeTheSnake(log, 1, 1);
        StubEngine.RunSeconds(16f);
        // A second PathConfig line shows that the snake took a new path, with no hit counted.
        Assert.Equal(2, log.Count(l => l.StartsWith("[log] PathConfig:")));
        Assert.Empty(JalroTec.GetChildrenByName(junk, "line"));
        Assert.Equal(5, GameObject.Find("PBase").GetComponent<P006>().m_HitCount);
    }
}
