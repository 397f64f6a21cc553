/*
 * Runs a find-the-item game. It places 12 randomly chosen items, picks 5 of them as targets, and
 * lets the player drag items onto a find board. An intro timeline is polled until it stops, which
 * reveals P007FindItemBoard. The board's change-finish callback then unlocks touch, starts the
 * finger hint and lets the timer run. After the fifth correct drop a finish timeline plays, and
 * once it stops the game may take a photo and then finishes.
 */
using UnityEngine;

using System.Collections.Generic;
using UnityEngine.Playables;
using UnityEngine.Timeline;

using DG.Tweening;
public class P007Find : PBase
{
    private List<int> chooseItemList;
    /// <summary>
    /// Holds five target IDs, all drawn from chooseItemList, so every target is on screen.
    /// </summary>
    public List<int> wantItemList;
    /// <summary>
    /// Holds the items still on the board. A correctly found item is removed here before it is
    /// destroyed, so the finger hint cannot pick it.
    /// </summary>
    private List<GameObject> allItemList;

    /// <summary>
    /// Counts correct drops so far. P007FindItemBoard reads it to pick the next target and to
    /// detect the end at 5.
    /// </summary>
    public int findCount = 0;

   


    private GameObject mFindItemGo;
    private P007FindItemBoard mFindBoard;

    private GameObject mItemLayerGo;
    private GameObject mDragOutItemLayerGo;
    private GameObject mFindItemBoard;

    private Camera uiCamera;


    private PlayableDirector playable;
    /// <summary>
    /// Cleared at every drop and set again only when the item has returned or the board calls back
    /// with the next target, so only one drag is handled at a time.
    /// </summary>
    bool canTouch = false;

    bool isFindingStatus = false;
    private FingerMoveTip moveFingerTip;
    protected override void SuperAwake()
    {
        base.SuperAwake();

        mItemLayerGo = CandyUtils.FindGameObject("UI Root", "itemLayer");
        mDragOutItemLayerGo = CandyUtils.FindGameObject("UI Root", "dragOutItemLayer");

        mFindItemBoard = CandyUtils.FindGameObject("UI Root", "FindItemBoard");
        mFindBoard = mFindItemBoard.GetComponent<P007FindItemBoard>();
        // Runs when the board has shown the next target: it unlocks touch, points the hint at that
        // target and lets the timer run.
        mFindBoard.SetChangeFinishCallback(()=>{
            this.canTouch = true;
            this.StartFingerTip();
            this.isFindingStatus = true;
        });


		this.uiCamera = UICamera.mainCamera;
        

		this.LoadItem();
        Singleton<GameManager>.Instance.P007FindTime = 0;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

	protected override void OnFinishLoading(){
		base.OnFinishLoading();
        GameObject art = GameObject.Find("Art");
        playable = art.GetComponent<PlayableDirector>();
        playable.Play();
        // Polls the director about every 16 ms until the intro timeline is no longer playing; the
        // poll then cancels itself.
        this.InvokeRepeating("CheckIsIntroTimelineFinish",0.01f,0.016f);
	}

    void CheckIsIntroTimelineFinish(){


        if(playable.state != PlayState.Playing){
			this.mFindBoard.gameObject.SetActive(true);
            this.CancelInvoke("CheckIsIntroTimelineFinish");
        }
    }

    void CheckIsFinishTimelineFinish(){

		if(playable.state != PlayState.Playing){
            this.CancelInvoke("CheckIsFinishTimelineFinish");
            Debug.Log("CheckIsFinishTimelineFinish Finish");
            if(this.CheckCanTakePhoto()){
                this.TakePhotoInGame();
            }
			this.FinishGame();

		}
    }

    void Intro(){
        TimelineAsset timeline = this.gameObject.GetComponent<TimelineAsset>();
    }

    private void LoadItem(){
        // Example: IDs 1 to 20 are shuffled and the first 12 go to slots pos1 to pos12. A
        // separately shuffled copy of those 12 gives the 5 targets, so the targets are distinct
        // and come in random order.
        int itemCount = 20;
        List<int> itemIDList = new List<int>();
        for (int itemID = 0; itemID < itemCount; itemID++)
        {
            itemIDList.Add(itemID+1);
        }

        CandyUtils.Reshuffle(itemIDList);
        int chooseItemCount = 12;
        this.chooseItemList = new List<int>();
        for (int i = 0; i < chooseItemCount; i++)
        {
            this.chooseItemList.Add(itemIDList[i]);
        }

        List<int> chooseItemListCopy = new List<int>();
        chooseItemListCopy.AddRange(this.chooseItemList);
        CandyUtils.Reshuffle(chooseItemListCopy);
        int wantItemCount = 5;
        this.wantItemList = new List<int>();
        for (int i = 0; i < wantItemCount; i++)
        {
            this.wantItemList.Add(chooseItemListCopy[i]);
        }

        GameObject itemLayer = CandyUtils.FindGameObject("UI Root","itemLayer");
        this.allItemList = new List<GameObject>();
        for (int i = 0; i < chooseItemCount; i++)
        {
            GameObject itemGo = CandyUtils.FindGameObject(itemLayer,"pos"+(i+1));
            UISprite itemSp = itemGo.GetComponent<UISprite>();
            // D2 pads the ID to two digits, so ID 7 becomes sprite name item07; matching later
            // compares these names.
            itemSp.spriteName = string.Format("item{0:D2}",this.chooseItemList[i]);
            itemSp.MakePixelPerfect();


            // The start position is saved so a wrong or missed drop can fly the item back to it.
            DataManagerShortcuts.SaveCurrentPosition(itemGo);
            NGUIEventDelegate ngEvent = itemGo.AddComponent<NGUIEventDelegate>();    
            ngEvent.OnTouchBegin += OnItemTouchBegin;
            ngEvent.OnMoving += OnItemMoving;
            ngEvent.OnTouchEnd += OnItemTouchEnd;

			this.allItemList.Add(itemGo);
        }


        // Publishes the target names in order. The board shows entry findCount, so this order is
        // the order the targets must be found in.
        Singleton<GameManager>.Instance.p007WantItemNameList.Clear();
		for (int i = 0; i < wantItemCount; i++)
        {
            string itemName = string.Format("item{0:D2}",this.wantItemList[i]);
            Singleton<GameManager>.Instance.p007WantItemNameList.Add(itemName);
        }

		this.mFindItemGo = CandyUtils.FindGameObject("UI Root","findItem");
    }


    #region Touch Item
    //Item On Touch
    private void OnItemTouchBegin(NGUIEventDelegate sender)
    {
        // A locked touch-begin is ignored here, while OnItemMoving ends such a touch so the item
        // cannot be dragged.
        if(!this.canTouch){
            return;
        }
        Common.PlaySoundEffect("Common:click_normal");
        Transform itemTran = sender.transform;
        itemTran.DOScale(Vector3.one*1.1f,0.2f);

        sender.gameObject.transform.parent = this.mDragOutItemLayerGo.transform;
        NGUITools.MarkParentAsChanged(sender.gameObject);

        Vector3 startPos = this.uiCamera.ScreenToWorldPoint(UICamera.currentTouch.pos); 
		// A short tween snaps the item under the finger; its id lets the first move event cancel
		// it.
		itemTran.DOMove(startPos,0.1f).SetId("startMove");

        this.EndFingerTip();
    }

    private void OnItemMoving(NGUIEventDelegate sender)
    {
        if(!this.canTouch){
            CandyUtils.EndCurrentTouch();
            return;
        }
        // Kills the snap tween so it does not fight the direct position writes below.
        DOTween.Kill("startMove");
        Vector3 movingPos = this.uiCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);    
		sender.gameObject.transform.position = movingPos;

    }

    private void OnItemTouchEnd(NGUIEventDelegate sender)
    {
        if(!this.canTouch){
            return;
        }
        Vector3 endPos = this.uiCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);   

        GameObject currentGo = sender.gameObject;
        // Locks input for every outcome of this drop; each branch unlocks it later.
        canTouch = false;
		// The drop counts only if the touch point lies inside the board's 2D collider; otherwise
		// the item goes home.
		if(this.mFindItemBoard.GetComponent<BoxCollider2D>().OverlapPoint(endPos)){
			//Check is wantitem
            string itemSpriteName = currentGo.GetComponent<UISprite>().spriteName;
            string wantItemSpriteName = mFindItemGo.GetComponent<UISprite>().spriteName;
            if(itemSpriteName == wantItemSpriteName){
                Common.PlaySoundEffect("P007:p007_1");
                 this.findCount++;
                Sequence s = DOTween.Sequence();
				UISprite findItemSp = mFindItemGo.GetComponent<UISprite>();
                findItemSp.material = null;
                findItemSp.color = Color.white;
				s.Append(currentGo.transform.DOMove(mFindItemGo.transform.position,0.1f));
				s.Join(currentGo.transform.DOScale(Vector3.one,0.1f));
                s.AppendCallback(()=>{
                    this.allItemList.Remove(currentGo);
                    Destroy(currentGo);
					// findCount was already raised, so the fifth match ends the game: timing
					// stops, the Art director switches to the finish timeline, and the board hides
					// instead of changing.
					if(this.findCount >=5){
                        this.isFindingStatus = false;
                        GameObject art = GameObject.Find("Art");
                        PlayableDirector pd = art.GetComponent<PlayableDirector>();
                        pd.playableAsset = Resources.Load<PlayableAsset>("UI/P007Find1/Timeline/P007Finish");
                        pd.Play();
                        // Polling begins one second after Play and then repeats about every 16 ms
                        // until the finish timeline stops.
                        this.InvokeRepeating("CheckIsFinishTimelineFinish",1,0.016f);

                        this.mFindBoard.FindOut();
                        CandyUtils.ShowParticles("Particles/finish",GameObject.Find("Art"),-1,false);
                        Common.PlaySoundEffect("Effect:finish");
                        Common.PlaySoundEffect("Common:win");
                        if(Singleton<GameManager>.Instance.GetGameInfo().gameType == GameManager.GameType.Battle){
                            Common.PlaySoundEffect("Candy:p007_vo05");
                        }
						this.EndFingerTip();
					}else{
						this.mFindBoard.FindOut();
					}
                });
               
                
            }
            else{
                Common.PlaySoundEffect("P007:p007_2");
                Common.PlaySoundEffect("Candy:p007_vo04");
				Sequence s = DOTween.Sequence();
				// Wrong item: shakes 15 degrees each way over 0.4 s, then shrinks back while
				// flying home, and unlocks input when done.
				s.Append(currentGo.transform.DORotate(new Vector3(0,0,15),0.05f));
				s.Append(currentGo.transform.DORotate(new Vector3(0,0,-15),0.1f));
				s.Append(currentGo.transform.DORotate(new Vector3(0,0,15),0.1f));
				s.Append(currentGo.transform.DORotate(new Vector3(0,0,-15),0.1f));
				s.Append(currentGo.transform.DORotate(new Vector3(0,0,0),0.05f));

				s.Append(currentGo.transform.DOScale(Vector3.one*1,0.4f));
				s.Join(currentGo.transform.DOMove(DataManagerShortcuts.GetSavedPositon(sender.gameObject),0.5f));
				s.OnComplete(()=>{
                    sender.gameObject.transform.parent = mItemLayerGo.transform;
                    NGUITools.MarkParentAsChanged(sender.gameObject);
                    this.canTouch = true;
                    this.StartFingerTip();
				});

            }

		}else{
			// Missed the board: the item shrinks from 1.1 and returns home, and only the 0.5 s
			// move unlocks input.
			sender.transform.DOScale(Vector3.one*1,0.4f);
			currentGo.transform.DOMove(DataManagerShortcuts.GetSavedPositon(sender.gameObject),0.5f).OnComplete(()=>{
                sender.gameObject.transform.parent = mItemLayerGo.transform;
                NGUITools.MarkParentAsChanged(sender.gameObject);
                this.canTouch = true;
                this.StartFingerTip();
			});
		}
    }
    #endregion

    #region Finger Tip
    private void StartFingerTip(){
        if(this.moveFingerTip == null){
            GameObject fingerTipGo = CandyUtils.FindGameObject("UI Root", "hand");
            this.moveFingerTip = fingerTipGo.GetComponent<FingerMoveTip>();
        }

        Vector3 startPos = Vector3.zero;
        Vector3 endPos = this.mFindItemGo.transform.position;

        string findItemName = this.mFindItemGo.GetComponent<UISprite>().spriteName;

        // Finds the on-screen item whose sprite matches the target; if none matches, the hint
        // starts from the world origin.
        foreach (var item in allItemList)
        {
            if(item.GetComponent<UISprite>().spriteName == findItemName){
                startPos = item.transform.position;
                break;
            }
        }
        

        this.moveFingerTip.startPos = startPos;
        this.moveFingerTip.endPos = endPos;
        this.moveFingerTip.PlayFingerTip();
        Debug.Log("StartFingerTip");
    }

    private void EndFingerTip(){
        if(this.moveFingerTip != null){
            this.moveFingerTip.StopFingerTip();
        }

        Debug.Log("EndFingerTip");
    }
    #endregion

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P007;
    }

    // Update is called once per frame
	private void Update(){
        // Time counts only between the first target appearing and the fifth match.
        if(this.isFindingStatus){
            Singleton<GameManager>.Instance.P007FindTime += Time.deltaTime;
        }
    }
}
