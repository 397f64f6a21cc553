/*
 * Runs the dress-up page: a side frame shows nine icons for one clothing type (cloth, item, hat or
 * head), and icon clicks dress the candy model through CandyModel.ChangeCloth. OnFinishLoading
 * must run before the handlers; it caches panels and buttons, saves the frameLayer and bgPanel
 * positions, computes how far bgPanel slides when the frame opens, and starts RefreshLock.
 * currentType is the shared state: empty means the frame is closed, and otherwise it selects icon
 * sprites, lock keys and the PlayerPrefs key that SetCorrect reads. A type switch waits in
 * tempCurrentType until OnReopenFinish.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class P031Costume : PBase
{

    GameObject mBgLayer;

    GameObject mCandy;              // 糖糖
    GameObject mFrameCloseBtn;      // 关闭按钮（左侧boarder上）
    float mCandyMoveOffsetX;        // 糖糖偏移量

    /// <summary>
    /// Name of the open type button, or empty while the frame is closed or a reopen clip is
    /// playing.
    /// </summary>
    [HideInInspector]
    public string currentType = string.Empty;
    /// <summary>
    /// Type chosen during a switch; OnReopenFinish copies it into currentType.
    /// </summary>
    [HideInInspector]
    public string tempCurrentType = string.Empty;

    GameObject clothBtn, itemBtn, hatBtn, headBtn, mainMenuBtn, randomBtn;

    GameObject frameLayer;

    /// <summary>
    /// Holds icon1..icon9 in order, so index i is icon i+1; RefreshLock relies on that order.
    /// </summary>
    List<GameObject> mIconObjectList;

    protected override void SuperAwake()
    {
        base.SuperAwake();

        // Only anchors under framePanel are fitted into the safe area.
        GameObject targetGo = GameObject.Find("framePanel");

        //设置屏幕适应刘海屏
        UIAnchor[] arr = targetGo.GetComponentsInChildren<UIAnchor>();
        for (int i = 0; i < arr.Length; i++)
        {
            HfNGUITools.SetUIAnchorInSafeArea(arr[i]);
        }

    }


    protected override void SuperStart()
    {
        base.SuperStart();
        Common.PlaySoundEffect("Candy:cloth");
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();

        frameLayer = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "frameLayer");
        // The saved positions are the rest positions that the frame and background are put back to
        // after snapshots and when the frame closes.
        DataManagerShortcuts.SaveCurrentPosition(frameLayer);

        randomBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root/Screen_TopLeft"), "Random");

        mCandy = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("bgPanel"), "candy");
        mBgLayer = GameObject.Find("bgPanel");
        DataManagerShortcuts.SaveCurrentPosition(mBgLayer);

        mFrameCloseBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "close");
        mFrameCloseBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnClickClose;

        clothBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "cloth");
        itemBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "item");
        hatBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "hat");
        headBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "head");

        // All four type buttons share OnTypeBtnClick, which uses the clicked object's name as the
        // type.
        clothBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnTypeBtnClick;
        itemBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnTypeBtnClick;
        hatBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnTypeBtnClick;
        headBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnTypeBtnClick;

        //初始化Icon列表
        mIconObjectList = new List<GameObject>();
        UIAtlas atlas = Resources.Load<UIAtlas>("UI/P031Costume/Icon/Atlas/Icon");
        // Nine icons, icon1 to icon9, each routed to OnIconClick.
        for (int i = 1; i <= 9; i++)
        {
            GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "icon" + i);
            mIconObjectList.Add(obj);

            NGUIEventDelegate evtDelegate = obj.AddComponent<NGUIEventDelegate>();
            evtDelegate.OnSingleClick += OnIconClick;
        }

        mainMenuBtn = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "GameMenu");
        Vector3[] camInWorld = NGUITools.GetWorldCorners(Camera.main);

        // The slide distance comes from the screen aspect. At 16:9, picW = 768 × 1.778 ≈ 1365 and
        // (18.14 − 13.65) / 2 ≈ 2.24, which is under the 2.6 cap, so x = −2.24. At 4:3 the result
        // of 3.95 is capped to 2.6. The offset is measured from the candy's current world x, so
        // shifting bgPanel by it puts the candy at that x.
        float aspect = Camera.main.aspect;
        float picW = 768 * aspect;
        float moveDistance = (18.14f - picW * 0.01f) / 2;
        Vector3 mCandyMove = -new Vector3((camInWorld[3].x - camInWorld[0].x) / 4, 0, 0);
        moveDistance = Mathf.Min(260 * 0.01f, moveDistance);
        mCandyMove.x = -moveDistance;
        mCandyMoveOffsetX = mCandyMove.x - mCandy.transform.position.x;

        // RefreshLock runs every 0.1 s until SuperDestroy cancels it.
        InvokeRepeating("RefreshLock", 0f, 0.1f);
        ShowNextBtn();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        CancelInvoke("RefreshLock");
    }

    /// <summary>
    /// Rebuilds each icon's free key from the open type so its lock state follows that type; for
    /// example, type hat at index 0 gives "31:candy_hat:1". While the frame is closed, nothing is
    /// changed.
    /// </summary>
    private void RefreshLock()
    {

        if (currentType == string.Empty) return;

        for (int i = 0; i < 9; i++)
        {
            GameObject go = mIconObjectList[i];
            LockObject lockobj = go.GetComponent<LockObject>();
            string freekey = string.Format("{0}:{1}:{2}", 31, "candy_" + currentType, i + 1);
            lockobj.GetFreeKey = freekey;
            lockobj.SetState();

        }



    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P031;
    }

    /// <summary>
    /// With "Items" purchased, every type gets Random.Range(1, 10), an int from 1 to 9. Otherwise
    /// each type picks from its own pool of allowed ids.
    /// </summary>
    public void RandomChangeCloth()
    {
        List<string> types = new List<string>()
        {
            "cloth","item","head","hat"
        };
        if (Common.IsPurchased("Items"))
        {
            mCandy.GetComponent<CandyModel>().BeginBatchChangeCloth();
            mCandy.GetComponent<CandyModel>().ChangeCloth("cloth", Random.Range(1, 10));
            mCandy.GetComponent<CandyModel>().ChangeCloth("hat", Random.Range(1, 10));
            mCandy.GetComponent<CandyModel>().ChangeCloth("head", Random.Range(1, 10));
            mCandy.GetComponent<CandyModel>().ChangeCloth("item", Random.Range(1, 10));
            mCandy.GetComponent<CandyModel>().EndBatchChangeCloth();
        }
        else
        {
            Dictionary<string, List<int>> poolDic = new Dictionary<string, List<int>>();
            // A pool holds ids with no lock and get-free ids that are already unlocked; IAP-locked
            // ids never enter it.
            for (int typei = 0; typei < 4; typei++)
            {
                List<int> pool = new List<int>();
                for (int id = 1; id <= 9; id++)
                {
                    string lockkey = string.Format("{0}:{1}:{2}", 31, "candy_" + types[typei], id);
                    CandyUtils.LockType lockType = CandyUtils.GetLockType(lockkey);
                    if (lockType == CandyUtils.LockType.NONE)
                    {
                        pool.Add(id);
                    }
                    else if (lockType == CandyUtils.LockType.IAP)
                    {
                        //nothing
                    }
                    else if (lockType == CandyUtils.LockType.GETFREE)
                    {
                        if (WJUtils.IsGetFreeUnlocked(lockkey))
                        {
                            pool.Add(id);
                        }
                    }
                }

                poolDic.Add(types[typei] ,pool);
            }
            // All four changes sit between BeginBatchChangeCloth and EndBatchChangeCloth, as in
            // the purchased branch.
            mCandy.GetComponent<CandyModel>().BeginBatchChangeCloth();
            foreach (string key in poolDic.Keys)
            {
                mCandy.GetComponent<CandyModel>().ChangeCloth(key, CandyUtils.RandomList(poolDic[key]));
            }
            mCandy.GetComponent<CandyModel>().EndBatchChangeCloth();
        }

        // The happy trigger and its sound fire only when the candy's base layer is in the idle
        // state. The particles play whenever a happyParticle child exists.
        if (mCandy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle"))
        {
            mCandy.GetComponent<Animator>().SetTrigger("happy");
            Common.PlaySoundEffect("Candy:change");
        }
        GameObject particleGo = WJUtils.FindGameObjectByName(mCandy, "happyParticle");
        if (particleGo)
        {
            // 播放动画  
            ParticleSystem particleSys = particleGo.GetComponent<ParticleSystem>();
            particleSys.Play();
            Common.PlaySoundEffect("Effect:changecloth");
        }

        SetCorrect();

    }

    void OnClickClose(NGUIEventDelegate sender)
    {
        GameObject clickBtnGo = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "frameLeft");
        Animator aniCompent = clickBtnGo.GetComponent<Animator>();
        // Clicks are ignored until the frameLeft animator's current state has played through once
        // (normalizedTime below 1), so a close can't start in the middle of another clip.
        if (aniCompent.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            return;
        }
        clickBtnGo.GetComponent<Animator>().SetTrigger("close");
        clickBtnGo.GetComponent<Animator>().SetBool("isOpen", false);
        currentType = string.Empty;
        resetAllTypeBtnStatus();
        candyMoveAction(false);

        Common.PlaySoundEffect("Common:button");

    }


    void OnTypeBtnClick(NGUIEventDelegate sender)
    {

        // 限制快速点击
        if (currentType != sender.gameObject.name && currentType != string.Empty)
        {
            if (!WJUtils.CanClick("type", 1.0f))
            {
                return;
            }
        }
        else if (!WJUtils.CanClick("type", 0.5f))
        {
            return;
        }


        GameObject clickBtnGo = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "frameLeft");
        Animator aniCompent = clickBtnGo.GetComponent<Animator>();
        if (aniCompent.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            return;
        }

        // Three cases follow. If the frame is closed, it opens with this type. The same type
        // closes it. A different type plays reopen, clears currentType and parks the new type in
        // tempCurrentType until OnReopenFinish.
        if (currentType == string.Empty)
        {
            currentType = sender.gameObject.name;
            ChangeIconSprite(currentType);

            clickBtnGo.GetComponent<Animator>().SetTrigger("open");
            clickBtnGo.GetComponent<Animator>().SetBool("isOpen", true);

            GameObject clickBtnInFrame = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), sender.gameObject.name);
            SetTypeIconState(clickBtnInFrame, "Clicked");

            clickBtnInFrame.GetComponent<UISprite>().MakePixelPerfect();

            candyMoveAction(true);

            SetCorrect();

            Common.PlaySoundEffect("Common:menuin_02");
        }
        else if (currentType == sender.gameObject.name)
        {
            clickBtnGo.GetComponent<Animator>().SetTrigger("close");
            clickBtnGo.GetComponent<Animator>().SetBool("isOpen", false);

            GameObject clickBtnInFrame = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), sender.gameObject.name);
            clickBtnInFrame.GetComponent<UISprite>().MakePixelPerfect();
            resetAllTypeBtnStatus();
            currentType = string.Empty;
            candyMoveAction(false);
        }
        else if (currentType != sender.gameObject.name)
        {

            clickBtnGo.GetComponent<Animator>().SetTrigger("reopen");
            clickBtnGo.GetComponent<Animator>().SetBool("isOpen", true);
            // While currentType is empty, RefreshLock skips its work and any SetCorrect call hides
            // every tick until the reopen clip ends.
            currentType = string.Empty;
            tempCurrentType = sender.gameObject.name;

            resetAllTypeBtnStatus();

            GameObject clickBtnInFrame = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), sender.gameObject.name);
            SetTypeIconState(clickBtnInFrame, "Clicked");

            clickBtnInFrame.GetComponent<UISprite>().MakePixelPerfect();
        }

        Common.PlaySoundEffect("Common:click_normal");
    }

    // The frame's reopen clip has ended: its icons show the type switched to.
    public void OnReopenFinish()
    {
        currentType = tempCurrentType;
        ChangeIconSprite(currentType);
        SetCorrect();
    }

    void OnIconClick(NGUIEventDelegate sender)
    {
        // The outfit changes only when CheckItemLock returns false for the icon.
        if (!CandyUtils.CheckItemLock(sender.gameObject))
            ChangeClothByIcon(sender.name);
    }

    /**
    *修改类型button的状态
    */
    void SetTypeIconState(GameObject go, string stateName)
    {
        string name = go.name;
        // The type name is capitalised and framed, so "hat" with "Clicked" gives
        // "buttonHatClicked". The UIButton's normalSprite is set as well, so the button shows this
        // sprite when it returns to its normal state.
        string capitaltypeName = name.Substring(0, 1).ToUpper() + name.Substring(1);
        UISprite iconSprite = go.GetComponent<UISprite>();
        UIButton iconBtn = go.GetComponent<UIButton>();
        // normal
        iconSprite.spriteName = "button" + capitaltypeName + stateName;
        iconBtn.normalSprite = "button" + capitaltypeName + stateName;
    }

    /**
    *更改服饰
    */
    public void ChangeClothByIcon(string iconName)
    {
        // The icon number is the last character of its name, so "icon7" gives 7; this covers icon1
        // to icon9.
        string s = iconName.Substring(iconName.Length - 1);
        int num = int.Parse(s);

        // Clicking the icon already stored (default 1 when no key exists) passes 0 to ChangeCloth
        // for item, hat and head, and leaves cloth unchanged.
        int oldNum = PlayerPrefs.GetInt(string.Format("candy_{0}No", currentType), 1);
        if (num == oldNum)
        {
            if (currentType != "cloth")
            {
                mCandy.GetComponent<CandyModel>().ChangeCloth(currentType, 0);
                SetCorrect();
            }
            return;
        }

        mCandy.GetComponent<CandyModel>().ChangeCloth(currentType, num);

        if (mCandy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle"))
        {
            mCandy.GetComponent<Animator>().SetTrigger("happy");
            Common.PlaySoundEffect("Candy:change");
        }
        GameObject particleGo = WJUtils.FindGameObjectByName(mCandy, "happyParticle");
        if (particleGo)
        {
            // 播放动画  
            ParticleSystem particleSys = particleGo.GetComponent<ParticleSystem>();
            particleSys.Play();
            Common.PlaySoundEffect("Effect:changecloth");
            Common.PlaySoundEffect("Effect:finish");
        }
        SetCorrect();
    }

    /**
    *改变类型按下时Icon的sprite
    */
    public void ChangeIconSprite(string type)
    {
        if (type == string.Empty)
        {
            return;
        }
        GameObject typeObj = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), type);
        SetTypeIconState(typeObj, "Clicked");
        typeObj.GetComponent<UISprite>().MakePixelPerfect();

        for (int i = 1; i <= 9; i++)
        {
            GameObject go = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "icon" + i);
            UISprite spr = go.GetComponent<UISprite>();
            // Icon sprites follow the type name, so type hat with i = 3 gives "hat3".
            spr.spriteName = string.Format("{0}{1:0}", type, i);
            spr.MakePixelPerfect();
            spr.MarkAsChanged();
        }

    }

    // 重置所有按钮状态
    private void resetAllTypeBtnStatus()
    {
        SetTypeIconState(clothBtn, "Normal");
        clothBtn.GetComponent<UISprite>().MakePixelPerfect();

        SetTypeIconState(itemBtn, "Normal");
        itemBtn.GetComponent<UISprite>().MakePixelPerfect();

        SetTypeIconState(hatBtn, "Normal");
        hatBtn.GetComponent<UISprite>().MakePixelPerfect();

        SetTypeIconState(headBtn, "Normal");
        headBtn.GetComponent<UISprite>().MakePixelPerfect();
    }

    // Candy左移动画
    private void candyMoveAction(bool isMoveOut)
    {
        Vector3 mCandyPos;
        if (isMoveOut)
        {
            // Opening slides bgPanel by mCandyMoveOffsetX from its saved position; closing returns
            // it there.
            mCandyPos = DataManagerShortcuts.GetSavedPositon(mBgLayer) + new Vector3(mCandyMoveOffsetX, 0, 0);
        }
        else
        {
            mCandyPos = DataManagerShortcuts.GetSavedPositon(mBgLayer);
        }

        // Running tweens are killed first so an opening slide and a closing slide don't fight over
        // the position.
        mBgLayer.transform.DOKill();
        mBgLayer.transform.DOMove(mCandyPos, 0.5f).SetEase(Ease.InQuad);
    }

    #region Screenshot 相关

    protected override void OnNotifySnapshotBefore()
    {
        randomBtn.SetActive(false);
        //去掉菜单按钮
        mNextBtn.SetActive(false);
        //移出frameLayer 移出背景分类
        frameLayer.transform.position = new Vector3(9999, 0, 0);
        // When the frame is open, bgPanel is put straight back at its saved position so the candy
        // is not shifted in the capture. A zero-length DOMove to the same spot is also started.
        if (currentType == string.Empty)
        {
        }
        else
        {
            mBgLayer.transform.position = DataManagerShortcuts.GetSavedPositon(mBgLayer);
            mBgLayer.transform.DOMove(DataManagerShortcuts.GetSavedPositon(mBgLayer), 0f);
        }
        base.OnNotifySnapshotBefore();

    }

    protected override void OnNotifySnapshotAfter()
    {
        base.OnNotifySnapshotAfter();
    }

    protected override void OnNotifySnapshotClose()
    {
        //恢复框架
        GameObject clickBtnGo = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("bgPanel"), "frameLeft");

        frameLayer.transform.position = DataManagerShortcuts.GetSavedPositon(frameLayer);
        randomBtn.SetActive(true);
        if (currentType == string.Empty)
        {
        }
        else
        {
            // bgPanel returns to its slid position only if the frame is still open.
            mBgLayer.transform.position = DataManagerShortcuts.GetSavedPositon(mBgLayer) + new Vector3(mCandyMoveOffsetX, 0, 0);
        }
        mNextBtn.SetActive(true);
        base.OnNotifySnapshotClose();
    }

    protected override void DoSnapshot()
    {
        OnNotifySnapshotBefore();
        Sequence tw = DOTween.Sequence();
        tw.AppendInterval(0.04f); //0.0333 1s 30 frame //必须保证移动完成之后才能保证截取图片完整                                  
        tw.AppendCallback(() =>
        {
            WJSound2D.PlayEffectOneShot("camera");
            // The mask has every layer bit set except UI's, so the capture leaves out UI.
            int mask = ~(1 << LayerMask.NameToLayer("UI"));
            Texture2D tex2d = WJUtils.CaptureScreen(Camera.main, false, mask);
            // A separate copy of the capture goes into the GameManager field that P021Finish
            // destroys in its OnDestroy.
            Singleton<GameManager>.Instance.lastSnapShotNoWatermark = new Texture2D(tex2d.width, tex2d.height, tex2d.format, false);
            Color[] C = tex2d.GetPixels();
            Singleton<GameManager>.Instance.lastSnapShotNoWatermark.SetPixels(C);
            Singleton<GameManager>.Instance.lastSnapShotNoWatermark.Apply();

            WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (

                    Texture2D tex) =>
                {
                    OnNotifySnapshotAfter();

                    //背景截取
                    Rect rect = Camera.main.rect;
                    // When the camera viewport doesn't fill the screen width, only its columns are
                    // cut out. For example, on a 1920-wide screen with rect x 0.1 and width 0.8,
                    // the clip starts at 192 and is 1536 wide, at full height.
                    if (rect.width != 1)
                    {//不是满屏纹理
                        Rect clipRect = new Rect(Screen.width * rect.x, 0, Screen.width * rect.width, Screen.height);
                        tex2d = WJUtils.ClipCaptureScreenTexture((int)clipRect.x, (int)clipRect.y, (int)clipRect.width, (int)clipRect.height);
                    }
                    Singleton<GameManager>.Instance.lastSnapShotNoWatermark = CandyUtils.ClipCaptureTexture(Singleton<GameManager>.Instance.lastSnapShotNoWatermark);
                    //调用截图类
                    LBSnapshot.Current.ShowSnapshot(tex2d);
                    mSnapshotWaterMark.SetActive(false);
                    WJUtils.UmengEvent("useCamera");
                }, 0.1f, -10);
        });
    }

    public void SetCorrect()
    {
        // no stays −1 while the frame is closed, so no icon matches and every tick is hidden.
        // Otherwise only the icon whose number equals the stored choice (default 1) shows its
        // tick.
        int no = -1;
        if (currentType != string.Empty)
        {
            no = PlayerPrefs.GetInt(string.Format("candy_{0}No", currentType), 1);
        }
        for (int i = 1; i <= 9; i++)
        {
            GameObject icon = CandyUtils.FindGameObject("framePanel", "icon" + i);
            GameObject correct = WJUtils.FindGameObjectByName(icon, "correct");
            if (no == i)
            {
                correct.SetActive(true);
            }
            else
            {
                correct.SetActive(false);
            }
        }
    }

    #endregion

    protected override void OnClickNextButton()
    {
        base.OnClickNextButton();
        // Touch stays off from here on; BackToMain loads P101 after 2 s.
        SetSceneTouchEnable(false);

        //关闭框框
        if (currentType != string.Empty)//执行过框框打开了再关闭
        {
            // An open frame is closed and bgPanel slid back before the finish effect, in the same
            // steps as OnClickClose.
            GameObject clickBtnGo = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("framePanel"), "frameLeft");
            clickBtnGo.GetComponent<Animator>().SetTrigger("close");
            clickBtnGo.GetComponent<Animator>().SetBool("isOpen", false);
            resetAllTypeBtnStatus();
            currentType = string.Empty;
            candyMoveAction(false);
        }

        CandyUtils.ShowParticles("Particles/finish_UI", GameObject.Find("UI Root/Screen_Center"), -1f, false);

        Common.PlaySoundEffect("Effect:finish");
        mCandy.GetComponent<Animator>().SetTrigger("happy");

        Invoke("BackToMain", 2f);
    }

    void BackToMain()
    {
        LoadingScene.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P101), "Loading2", 1f);
    }


}
