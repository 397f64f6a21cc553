/*
 * Shows up to five saved photos on the paper page. SuperStart loads the textures PaperTexture21 to
 * PaperTexture25 into the slots of the photos layer, each one given a PhotoTouch that keeps its
 * texture and name. The static instance exposes the live page, Update shows the tip after five
 * seconds without StopTip, and the blink methods act on the places of the paper type saved in
 * PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;

// The photo paper page: the newest photos wait on the side and are dragged onto the paper (P014Paper) or the trash (PhotoTouch).
public class P014Makepaper1 : PBase
{
    private const int PHOTO_COUNT = 5;
    private const float TIP_DELAY = 5f;

    /// <summary>
    /// Set in SuperAwake and cleared in SuperDestroy only if it still points at this page.
    /// </summary>
    public static P014Makepaper1 instance;

    [HideInInspector]
    public float mTipTime;
    [HideInInspector]
    public int mLastPaperTypeIndex;

    GameObject mTip;
    Transform mPhotoLayer;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P014;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        instance = this;
        mLastPaperTypeIndex = PlayerPrefs.GetInt("mLastPaperTypeIndex");
        mTip = CandyUtils.FindGameObject("UI Root", "tip");
        mPhotoLayer = CandyUtils.FindGameObject("UI Root", "photos").transform;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        // The photos: ph1..ph5 hold the copies PaperTexture21..25; one put on the paper takes its copy along (PhotoTouch).
        for (int i = 1; i <= PHOTO_COUNT; i++)
        {
            string name = "PaperTexture" + (i + 20);
            Texture2D tex = CandyUtils.GetTextureFrom(name);
            // A missing texture leaves its slot empty, and the loop goes on with the next name.
            if (tex == null) continue;
            GameObject photo = Instantiate(Resources.Load<GameObject>("UI/P014Makepaper/Prefabs/Empty"));
            // Slot i-1 of the photos layer, so PaperTexture21 goes to the first child.
            photo.transform.SetParent(mPhotoLayer.GetChild(i - 1), false);
            photo.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            photo.name = name;
            photo.AddComponent<PhotoTouch>().texture2d = tex;
            photo.AddComponent<NGUIEventDelegate>();
            photo.GetComponent<PhotoTouch>().g_SaveClickName = name;
        }
        StopTip();
        GShowAds();
        ShowNextBtn();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        if (instance == this) instance = null;
    }

    void Update()
    {
        // Grows every frame; StopTip sets it back to 0.
        mTipTime += Time.deltaTime;
        if (mTipTime > TIP_DELAY && mTip && !mTip.activeSelf)
        {
            mTip.SetActive(true);
        }
    }

    public void StopTip()
    {
        mTipTime = 0;
        if (mTip) mTip.SetActive(false);
    }

    // While a photo is held, the places on the paper blink.
    public void DoAniGameObjects()
    {
        foreach (UIPanel panel in CurrentPlaces())
        {
            // Killing by the panel id first keeps tweens from stacking when this is called again.
            DOTween.Kill(panel);
            // Fades from the current alpha to 0.5 over 0.4 seconds and restarts endlessly, which
            // makes the blink.
            DOTween.To(() => panel.alpha, a => panel.alpha = a, 0.5f, 0.4f).SetLoops(-1).SetId(panel);
        }
    }

    public void StopAniGameObjects()
    {
        foreach (UIPanel panel in CurrentPlaces())
        {
            DOTween.Kill(panel);
            panel.alpha = 1f;
        }
    }

    UIPanel[] CurrentPlaces()
    {
        return P014Paper.instance.transform.Find("now").GetChild(mLastPaperTypeIndex).GetComponentsInChildren<UIPanel>();
    }

    public void GShowAds()
    {
        Common.ShowAds(Common.AdsPosition.Bottom);
    }

    public void GHideAds()
    {
        HideAds();
    }

    protected override void OnClickNextButton()
    {
        base.OnClickNextButton();
        Common.PlaySoundEffect("Effect:finish");
        FinishGame();
    }
}
