using UnityEngine;

// The main page: the candy's room. The room shows the chosen level of each decoration; the ringing phone starts the
// next game (Battle), the training board opens P102, the deco button opens the decoration layer (P101DecoUI).
// A full heart bar raises the house level when the page comes back.
public class P101Main : PBase
{
    // The games the phone hands out, in turn (a game left unfinished comes first).
    private static readonly PageNumber[] sBattleGames =
    {
        PageNumber.P001, PageNumber.P002, PageNumber.P006, PageNumber.P007, PageNumber.P008,
        PageNumber.P009, PageNumber.P010, PageNumber.P011, PageNumber.P012,
    };

    LevelUI mLevelUI;
    GameObject mMainUiGo;
    P101DecoUI mDecoUI;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P101;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        mLevelUI = CandyUtils.FindGameObject("UI Root", "LevelUILayer").GetComponent<LevelUI>();
        mMainUiGo = CandyUtils.FindGameObject("UI Root", "MainUI");
        mDecoUI = CandyUtils.FindGameObject("UI Root", "DecoUILayer").GetComponent<P101DecoUI>();
        mDecoUI.SetCloseCallback(RefreshDeco);

        CandyUtils.FindGameObject(mMainUiGo, "btn_deco").AddComponent<NGUIEventDelegate>().OnSingleClick += OnDecoClick;
        CandyUtils.FindGameObject(mMainUiGo, "btn_training").AddComponent<NGUIEventDelegate>().OnSingleClick += OnTrainingClick;
        CandyUtils.FindGameObject("Art", "phone").AddComponent<NGUIEventDelegate>().OnSingleClick += OnPhoneClick;
        RefreshDeco();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        if (Singleton<GameManager>.Instance.HouseLevelUp())
        {
            Common.PlaySoundEffect("P101:p101_levelUp");
            mLevelUI.Dirty();
        }
        Common.PlaySoundEffect("P101:p101_phoneCall");
    }

    // Each decoration of the room shows its chosen level.
    public void RefreshDeco()
    {
        foreach (string type in P101DecoBoard.DecoTypes)
        {
            GameObject go = CandyUtils.FindGameObject("Art", type);
            if (go)
            {
                go.GetComponent<UISprite>().spriteName = type + P101DecoBoard.GetDecoLevel(type);
            }
        }
    }

    public void SetUiVisible(bool visible)
    {
        mMainUiGo.SetActive(visible);
        mLevelUI.gameObject.SetActive(visible);
    }

    void OnDecoClick(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("P101:p101_changeUiIn");
        SetUiVisible(false);
        mDecoUI.gameObject.SetActive(true);
        mDecoUI.GetComponent<Animator>().Play("DecoUILayerIn");
    }

    void OnTrainingClick(NGUIEventDelegate sender)
    {
        Common.PlaySoundEffect("P101:p101_trainIn");
        SetSceneTouchEnable(false);
        GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P102));
    }

    void OnPhoneClick(NGUIEventDelegate sender)
    {
        if (!WJUtils.CanClick("phone", 1f)) return;
        Common.PlaySoundEffect("P101:p101_phoneAnswer");
        PageNumber game = Singleton<GameManager>.Instance.CurrentGameNumber;
        if (game == PageNumber.None)
        {
            int index = PlayerPrefs.GetInt("P101BattleIndex", 0) % sBattleGames.Length;
            PlayerPrefs.SetInt("P101BattleIndex", index + 1);
            game = sBattleGames[index];
        }
        SetSceneTouchEnable(false);
        Singleton<GameManager>.Instance.SetGameInfo(game, GameType.Battle);
        Singleton<GameManager>.Instance.PlayOrFinishGame();
    }
}
