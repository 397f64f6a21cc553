global using GameType = GameManager.GameType;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The game's state across scenes: which mini-game runs and how, hearts and house level (saved), per-game counters, photos for the paper.
public class GameManager : Singleton<GameManager>
{
    public enum GameType
    {
        Battle,         // played from the main page P101; ends on the photo finish page P021
        Training,       // played from the training page P102; ends back there
        Free,           // ends on P021, then goes back to P102
    }

    public enum GameStatus
    {
        Play,
        Finish,
        Delete,
    }

    public class GameInfo
    {
        public PageNumber currentPageNumber;
        public GameType gameType;
        public GameStatus gameStatus;
    }

    private const int MAX_HOUSE_LEVEL = 5;
    private const int PAPER_PHOTO_COUNT = 5;

    private static readonly Dictionary<PageNumber, string> sSceneNames = new Dictionary<PageNumber, string>()
    {
        {PageNumber.P001, "P001Fly1"}, {PageNumber.P002, "P002Fly2"}, {PageNumber.P002_1, "P002Finish"},
        {PageNumber.P005, "P005Clean1"}, {PageNumber.P006, "P006Clean2"}, {PageNumber.P007, "P007Find1"},
        {PageNumber.P008, "P008Find2"}, {PageNumber.P009, "P009Run1"}, {PageNumber.P010, "P010Run1"},
        {PageNumber.P011, "P011Bubble1"}, {PageNumber.P011_1, "P011Bubble1"}, {PageNumber.P012, "P012Bubble2"},
        {PageNumber.P013, "P013Sign"}, {PageNumber.P014, "P014Makepaper1"}, {PageNumber.P015, "P015Makepaper"},
        {PageNumber.P021, "P021Finish"}, {PageNumber.P031, "P031Costume"},
        {PageNumber.P101, "P101_Main"}, {PageNumber.P102, "P102_Training"}, {PageNumber.P201, "P201_Home"},
    };

    // Pages sold in a store pack (StoreTemplate key); the others are free.
    private static readonly Dictionary<PageNumber, string> sLockKeys = new Dictionary<PageNumber, string>()
    {
        {PageNumber.P005, "Clean"}, {PageNumber.P006, "Clean"},
        {PageNumber.P009, "Run"}, {PageNumber.P010, "Run"},
        {PageNumber.P011, "Bubble"}, {PageNumber.P011_1, "Bubble"}, {PageNumber.P012, "Bubble"},
    };

    public PageNumber PrevPageNumber = PageNumber.None;
    public PageNumber CurrentGameNumber = PageNumber.None;
    public int CurrentModelCloth = 0;
    public int TempHeartNum = 0;
    public Texture2D lastSnapShotNoWatermark;

    public bool p001NeedLearning = true;
    public int P001HitTime = 0;
    public int p001UfoNo = 0;
    public float P005Time = 0;
    public float P007FindTime = 0;
    public List<string> p007WantItemNameList = new List<string>();
    public bool p009Tip = true;
    public int P009HitTime = 0;
    public float P011Time = 0;

    private GameInfo mGameInfo;

    public string GetSceneName(PageNumber page)
    {
        string name;
        return sSceneNames.TryGetValue(page, out name) ? name : page.ToString();
    }

    public string GetLockKey(PageNumber page)
    {
        string key;
        return sLockKeys.TryGetValue(page, out key) ? key : null;
    }

    // Free when no pack sells it, or its pack is bought, or it was unlocked by watching videos.
    public bool IsGameFree(PageNumber page)
    {
        string key = GetLockKey(page);
        return key == null || Common.IsPurchased(key) || GetFreePanel.IsUnlock(key);
    }

    public GameInfo GetGameInfo()
    {
        return mGameInfo;
    }

    public void SetGameInfo(PageNumber page, GameType type)
    {
        mGameInfo = new GameInfo();
        mGameInfo.currentPageNumber = page;
        mGameInfo.gameType = type;
        mGameInfo.gameStatus = GameStatus.Play;
        if (type != GameType.Training) CurrentGameNumber = page; // cleared on P021, which a training game does not reach
    }

    // Starts the chosen game, or after it finished goes where its type ends.
    public void PlayOrFinishGame()
    {
        if (mGameInfo == null)
        {
            return;
        }
        if (mGameInfo.gameStatus == GameStatus.Play)
        {
            TempHeartNum = 0;
            LoadingScene.GotoScene(GetSceneName(mGameInfo.currentPageNumber), "Loading2", 1f);
        }
        else if (mGameInfo.gameStatus == GameStatus.Finish)
        {
            if (mGameInfo.gameType == GameType.Training)
            {
                LoadingScene.GotoScene(GetSceneName(PageNumber.P102), "Loading2", 1f);
            }
            else
            {
                SceneManager.LoadSceneAsync(GetSceneName(PageNumber.P021), LoadSceneMode.Additive);
            }
        }
    }

    public int GetHeartNum()
    {
        return PlayerPrefs.GetInt("HeartNum", 0);
    }

    public void SetHeartNum(int num)
    {
        PlayerPrefs.SetInt("HeartNum", Mathf.Max(0, num));
        PlayerPrefs.Save();
    }

    public int GetHouseLevel()
    {
        return PlayerPrefs.GetInt("HouseLevel", 1);
    }

    // Hearts gathered toward the next house level.
    public int GetLevelUpNum()
    {
        return PlayerPrefs.GetInt("LevelUpNum", 0);
    }

    public void SetLevelUpNum(int num)
    {
        PlayerPrefs.SetInt("LevelUpNum", Mathf.Max(0, num));
        PlayerPrefs.Save();
    }

    // Hearts from this level to the next (LevelTemplate holds the total for each level).
    public int GetNeedLevelUpNum()
    {
        int level = GetHouseLevel();
        if (level >= MAX_HOUSE_LEVEL)
        {
            return 1;
        }
        return LevelTemplate.Tem(level + 1).value - LevelTemplate.Tem(level).value;
    }

    // Raises the house a level once the bar is full; the hearts beyond the need carry over.
    public bool HouseLevelUp()
    {
        int level = GetHouseLevel();
        int need = GetNeedLevelUpNum();
        if (level >= MAX_HOUSE_LEVEL || GetLevelUpNum() < need)
        {
            return false;
        }
        PlayerPrefs.SetInt("HouseLevel", level + 1);
        SetLevelUpNum(GetLevelUpNum() - need);
        return true;
    }

    // Keeps the last photo for the paper page: PaperTexture1..5 (newest last) and a copy at +20; the oldest goes when all are used.
    public void SaveTextureToPaper()
    {
        Texture2D texture = lastSnapShotNoWatermark != null ? lastSnapShotNoWatermark : WJUtils.GetLastScreenshotTexture2D();
        if (texture == null)
        {
            return;
        }
        int slot = 1;
        while (slot <= PAPER_PHOTO_COUNT && File.Exists(PaperPath(slot)))
        {
            slot++;
        }
        if (slot > PAPER_PHOTO_COUNT)
        {
            CandyUtils.RemoveTextureToPersistent("PaperTexture1");
            CandyUtils.RemoveTextureToPersistent("PaperTexture21");
            for (int i = 2; i <= PAPER_PHOTO_COUNT; i++)
            {
                CandyUtils.RenameTexturePersistent("PaperTexture" + i, "PaperTexture" + (i - 1));
                CandyUtils.RenameTexturePersistent("PaperTexture" + (i + 20), "PaperTexture" + (i + 19));
            }
            slot = PAPER_PHOTO_COUNT;
        }
        CandyUtils.SaveTextureToPersistent(ref texture, "PaperTexture" + slot);
        CandyUtils.SaveTextureToPersistent(ref texture, "PaperTexture" + (slot + 20));
    }

    private static string PaperPath(int slot)
    {
        return Application.persistentDataPath + "/PaperTexture" + slot + ".png";
    }
}
