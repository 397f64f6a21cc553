using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The main page's decorations (bought with hearts, chosen, saved) and its phone to the next game,
// with the intro cutscene on the Cinemachine track, through the host's scenes and commands.
public class P101Tests
{
    const string Board = "UI Root/DecoUILayer/DecoBoard(Clone)/";

    [Fact]
    public void AChosenDecorationIsSavedAndTheRoomShowsItAfterARestart()
    {
        var log = StartTests.Start("P101_Main");
        Singleton<GameManager>.Instance.SetHeartNum(4);
        StartTests.Run("wait 3", "tap UI Root/MainUI/btn_deco", "wait 2", "tap UI Root/DecoUILayer/btn_phone", "wait 1", "tap " + Board + "item2", "wait 1");
        Assert.Equal(1, Singleton<GameManager>.Instance.GetHeartNum());
        Assert.Equal("phone2", GameObject.Find("Art/phone").GetComponent<UISprite>().spriteName);
        Assert.Contains(log, l => l == "[cam] Camera vcam_phone");
        string data = StubEngine.DataPath;
        StartTests.Start("P101_Main", data);
        Assert.Equal("phone2", GameObject.Find("Art/phone").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ADecorationDearerThanTheHeartsStaysLockedAndUnchosen()
    {
        StartTests.Start("P101_Main");
        Singleton<GameManager>.Instance.SetHeartNum(2);
        StartTests.Run("wait 3", "tap UI Root/MainUI/btn_deco", "wait 2", "tap UI Root/DecoUILayer/btn_phone", "wait 1", "tap " + Board + "item2", "wait 1");
        Assert.Equal(2, Singleton<GameManager>.Instance.GetHeartNum());
        Assert.True(GameObject.Find(Board + "item2/lock").activeSelf);
        Assert.Equal(1, P101DecoBoard.GetDecoLevel("phone"));
    }

    // The doll page on the way is no game: the phone still gives the first of its list.
    [Fact]
    public void ThePhoneStartsTheNextGameThroughTheLoading()
    {
        var log = StartTests.Start("P101_Main");
        StartTests.Run("wait 3", "tap UI Root/MainUI/btn_deco", "wait 2", "tap UI Root/DecoUILayer/btn_house", "wait 4");
        Assert.Equal("P031Costume", SceneManager.GetActiveScene().name);
        StartTests.Run("tap UI Root/NextBtn/Next", "wait 6", "tap Art/phone", "wait 5");
        Assert.Equal("P001Fly1", SceneManager.GetActiveScene().name);
        Assert.Contains("[scene] load Loading2 (Additive)", log);
        Assert.Equal(PageNumber.P101, Singleton<GameManager>.Instance.PrevPageNumber);
    }

    // A game left by home is the one the phone offers again.
    [Fact]
    public void AfterLeavingAGameByHomeThePhoneOffersItAgain()
    {
        StartTests.Start("P101_Main");
        PlayerPrefs.SetInt("P101BattleIndex", 3);
        StartTests.Run("wait 3", "tap Art/phone", "wait 5");
        Assert.Equal("P007Find1", SceneManager.GetActiveScene().name);
        StartTests.Run("tap UI Root/GameMenu/home", "wait 4");
        Assert.Equal("P101_Main", SceneManager.GetActiveScene().name);
        StartTests.Run("tap Art/phone", "wait 5");
        Assert.Equal("P007Find1", SceneManager.GetActiveScene().name);
    }

    // The intro's camera track names each shot by its camera, and the brain follows the room, then the phone, as the
    // shots' CinemachineShotPlayable behaviours name them.
    [Fact]
    public void TheIntroCutsceneShowsTheRoomThenThePhone()
    {
        var log = StartTests.Start("P101_Main");
        StubEngine.RunSeconds(6f);
        var timeline = (UnityEngine.Timeline.TimelineAsset)GameObject.Find("Art").GetComponent<UnityEngine.Playables.PlayableDirector>().playableAsset;
        var track = (Cinemachine.Timeline.CinemachineTrack)System.Linq.Enumerable.First(timeline.GetOutputTracks());
        Assert.Equal(new[] { "vcam_room", "vcam_phone" }, System.Linq.Enumerable.Select(track.GetClips(), c => c.displayName));
        Assert.True(log.IndexOf("[cam] Camera vcam_room") < log.IndexOf("[cam] Camera vcam_phone"));
    }

    // A game started from the training page ends back there, and its icon sends a heart to the level bar.
    [Fact]
    public void ATrainingGameEndsBackOnTheTrainingPageWithAHeart()
    {
        StartTests.Start("P102_Training");
        Singleton<GameManager>.Instance.SetHeartNum(0);
        StartTests.Run("wait 3", "tap UI Root/Scroll View/gameIcon/gameIcon01", "wait 6");
        Assert.Equal("P001Fly1", SceneManager.GetActiveScene().name);
        GameObject.Find("PBase").GetComponent<PBase>().FinishGame();
        StubEngine.RunSeconds(8f);
        Assert.Equal("P102_Training", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Singleton<GameManager>.Instance.GetHeartNum());
        Assert.Equal(GameManager.GameStatus.Delete, Singleton<GameManager>.Instance.GetGameInfo().gameStatus);
    }
}
