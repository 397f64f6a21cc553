/*
 * Runs a popup store, in a full or a mini form, built on PopupBoxBase. Create instantiates the
 * prefab under "UI Root" and stores the mini-store key as user data. SuperAwake reads that key
 * back, picks the mini or full setup and shows the popup. StoreItem children add themselves to
 * StoreItems. Purchase, restore and reward-video callbacks mark them dirty, raise the static
 * OnStorePurchasedCallback and close the store a second later once Common reports everything
 * bought. Ads visible at awake are hidden while the store is up and shown again after it hides.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

public class Store : PopupBoxBase
{
	public enum StoreType
	{
		GetAll,
		Item,
		Clean,
		Run,
        Bubble,
        NoAds
	}
	/// <summary>
	/// These keys are compared with mMiniStoreKey and with item template keys; note that Item maps
	/// to "Items".
	/// </summary>
	public static Dictionary<StoreType, string> StoreKey = new Dictionary<StoreType, string>(){
		{StoreType.GetAll, "GetAll"},
		{StoreType.Item, "Items"},
		{StoreType.Clean, "Clean"},
		{StoreType.Run, "Run"},
        {StoreType.Bubble, "Bubble"},
        {StoreType.NoAds, "NoAds"}
	};

	/// <summary>
	/// Sampled in SuperAwake before Show, so OnBeginShow hides ads and OnHidedOver brings them back
	/// only when they were visible beforehand.
	/// </summary>
	protected bool mIsAdsVisible;
    public const int RESTORE_TAG = 9001;
    public const int PURCHASED_TAG = 9002;
    protected UIButton mBtnRestore;
	protected UIButton mBtnMain;
	protected UIButton mBtnClose;
    public const string GET_FREE_KEY = "watchGetFree";
    public delegate void EventStore();
    public static event EventStore OnStorePurchasedCallback;
    public static void NotifyPurchasedCallback()
    {
        if (Store.OnStorePurchasedCallback != null)
        {
            Store.OnStorePurchasedCallback();
        }
    }
	private ED_Void mFinishEvent;
	[HideInInspector]
	public List<StoreItem> StoreItems = new List<StoreItem>();
	[HideInInspector]
	public string mMiniStoreKey = string.Empty;


	public static Store ShowMainStore(string miniStoreKey = "")
	{
		return Store.Create("UI/P202Store/prefabs/Store", miniStoreKey);
	}

	public static Store ShowMiniStore(string miniStoreKey)
	{
		return Store.Create("UI/P202Store/prefabs/StoreMini", miniStoreKey);
	}

	/// <summary>
	/// A prefab name containing "Mini" selects the mini voice line; any other name plays the main
	/// one.
	/// </summary>
	protected static Store Create(string prefabName, string miniStoreKey = "")
	{
		GameObject root = GameObject.Find("UI Root");
		GameObject go = Common.InstantiateDump(prefabName, root, true);
		go.transform.SaveUserData("miniStoreKey", miniStoreKey);
		Store store = go.AddComponent<Store>();
		if (!prefabName.Contains("Mini"))
		{
			Common.PlaySoundEffect("Candy:p202_vo02");
		}
		else
		{
			Common.PlaySoundEffect("Candy:p202_vo01");
		}
		return store;
	}

	protected override void SuperAwake()
	{
		UIAnchor[] anchors = this.GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor anchor in anchors)
		{
			anchor.SetUIAnchorInSafeArea();
		}
		base.SuperAwake();
		mMiniStoreKey = this.gameObject.transform.GetUserData("miniStoreKey") as string;
		if (this.gameObject.name.Contains("Mini"))
		{
			this.InitMiniStore();
		}
		else
		{
			this.Init();
		}
		mIsAdsVisible = WJUtils.IsAdsVisible();
		this.Show(OnShowEnd, PopupMode.PopupByAnimation);
	}

	/// <summary>
	/// Runs after the show animation; the anchors are switched off so they no longer reposition
	/// widgets once the popup is in place.
	/// </summary>
	void OnShowEnd()
	{
		UIAnchor[] anchors = this.gameObject.transform.GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor anchor in anchors)
		{
			anchor.enabled = false;
			anchor.runOnlyOnce = true;
		}
	}

	protected override void SuperStart()
	{
		base.SuperStart();
	}

	protected override void OnBeginShow()
	{
		base.OnBeginShow();
		if (mIsAdsVisible)
		{
			WJUtils.HideAds();
		}
	}

	protected override void OnHidedOver()
	{
		base.OnHidedOver();
		if (mIsAdsVisible)
		{
			Common.ShowAdsLastPos();
		}
	}

	/// <summary>
	/// Replaces the mini store with the full one. Clearing mIsAdsVisible stops this popup's
	/// OnHidedOver from showing ads again as the full store opens. The finish event is handed over
	/// so it fires when the full store closes.
	/// </summary>
	protected void OnClickMainStore()
	{
		this.gameObject.GetComponent<Animator>().Play("PopOut");
		mIsAdsVisible = false;
		Hide(null, true);
		ShowMainStore(mMiniStoreKey).SetStoreCloseEnd(mFinishEvent);

		Common.PlaySoundEffect("Common:01");
	}

	protected void OnClickRestore()
	{
		// 购买记录恢复
		WJUtils.InAppRestore(RESTORE_TAG, OnNotifyIapCallback);
	}

	/// <summary>
	/// A close already scheduled by Invoke is cancelled first, so a manual close and the timed one
	/// do not both run. Item and restore colliders are disabled to block clicks during the hide
	/// animation.
	/// </summary>
	protected void OnClickClose()
	{
		this.CancelInvoke("OnClickClose");
		
		this.gameObject.GetComponent<Animator>().Play("PopOut");
		Common.StopSoundEffect("Candy:p202_vo01");
		Common.StopSoundEffect("Candy:p202_vo02");
		DisableClick();
		if (mBtnRestore)
		{
			mBtnRestore.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}

		Hide(mFinishEvent, true);
		Common.PlaySoundEffect("Common:button");
	}

	public void SetStoreCloseEnd(ED_Void finishEvent)
	{
		mFinishEvent = finishEvent;
	}

    /// <summary>
    /// A purchase counts on any value, but a restore counts only when the value is "R". Every item
    /// is dirtied so its refresh redraws its state, and only the item whose IapId equals the value
    /// plays the unlock particle.
    /// </summary>
    public void OnNotifyIapCallback(int callbackTag, string callbackValue)
	{
        if (callbackTag == Store.PURCHASED_TAG ||
            (callbackTag == Store.RESTORE_TAG && callbackValue == "R"))
		{
			for (int i = 0; i < StoreItems.Count; i ++)
			{
				StoreItems[i].Dirty();
                StoreItems[i].PlayUnlockParticle(callbackValue);
			}
			Common.PlaySoundEffect("Candy:p202_vo03");
            if (Store.OnStorePurchasedCallback != null)
            {
                Store.OnStorePurchasedCallback();
            }
			if (Common.IsInAppPurchased())
			{
				DisableClick();
				this.CancelInvoke("OnClickClose");
				this.Invoke("OnClickClose", 1f);
			}
		}
	}

	/// <summary>
	/// Acts only when WJUtils reports the key unlocked. The video count is raised before the items
	/// check it, so the view that reaches the needed count unlocks at once.
	/// </summary>
	public void OnNotityGetFree(string getFreeLockKey, int rewarded)
	{
		if (WJUtils.IsGetFreeUnlocked(getFreeLockKey))
		{
			GetFreePanel.AddVideoTimes(getFreeLockKey);
			for (int i = 0; i < StoreItems.Count; i ++)
			{
				StoreItems[i].CheckIsGetFreeUnlock(getFreeLockKey);
				StoreItems[i].Dirty();
			}
			if (Common.IsInAppPurchased())
			{
				DisableClick();
				this.CancelInvoke("OnClickClose");
				this.Invoke("OnClickClose", 1f);
			}
            if (OnStorePurchasedCallback != null)
            {
                OnStorePurchasedCallback();
            }
		}
	}

	protected void Init()
	{
		CandyUtils.AutoSetLabel(this.gameObject);
		mBtnClose = this.gameObject.FindGameObjectByNameInAllChildren("Close").GetComponent<UIButton>();
		mBtnClose.onClick.Add(new EventDelegate(OnClickClose));
		GameObject go = this.gameObject.FindGameObjectByNameInAllChildren("Restore");
		if (go != null)
		{
			mBtnRestore = go.GetComponent<UIButton>();
			mBtnRestore.onClick.Add(new EventDelegate(OnClickRestore));
		}

		//Reset panel size
		UIPanel panel = this.gameObject.FindGameObjectByNameInAllChildren("Scroll View").GetComponent<UIPanel>();
		// The clip width converts screen pixels to UI units. For a 1280 pixel screen and an
		// adjustment of 1.5 the width is 1920, centred at 960, so the clip spans x 0 to 1920.
		var width = WJNGUITools.GetActiveUIRoot().pixelSizeAdjustment * Screen.width;
		panel.baseClipRegion = new Vector4(width/2, 0, width, WJNGUITools.GetActiveUIRoot().activeHeight);

		UIScrollView sv = this.gameObject.FindGameObjectByNameInAllChildren("Scroll View").GetComponent<UIScrollView>();
        // Unsubscribed in OnDestroy; InitMiniStore subscribes the same way for the mini setup.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;

		if (mBtnRestore != null)
		{
			mBtnRestore.gameObject.SetActive(false);
		}
	}

	protected override void OnShowedOver()
	{
		base.OnShowedOver();
		GameObject go = this.gameObject.FindGameObjectByNameInAllChildren("Scroll View");
		if (go == null)
		{
			return;
		}
		UIScrollView sv = go.GetComponent<UIScrollView>();
		// Scrolls to the section for the key: Clean and Bubble go to 0, Run and Item to 0.1, NoAds
		// to 0.4, and an unlisted key keeps 0.
		if (mMiniStoreKey != string.Empty)
		{
			var offset = 0.0f;
			if (mMiniStoreKey == StoreKey[StoreType.Clean] ||
				mMiniStoreKey == StoreKey[StoreType.Bubble])
			{
				offset = 0f;
			}
			else if (mMiniStoreKey == StoreKey[StoreType.Run] ||
				mMiniStoreKey == StoreKey[StoreType.Item])
			{
				offset = 0.1f;
			}
			else if (mMiniStoreKey == StoreKey[StoreType.NoAds])
			{
				offset = 0.4f;
			}
			WJNGUITools.MoveScrollView(sv, offset, 2f);
		}
	}

	protected void InitMiniStore()
	{
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;

		GameObject go = this.gameObject.FindGameObjectByNameInAllChildren("store");
		if (go != null)
		{
			mBtnMain = go.GetComponent<UIButton>();
			mBtnMain.onClick.Add(new EventDelegate(OnClickMainStore));
		}
	}

	/// <summary>
	/// Used before closing and after a full purchase so the items ignore further clicks.
	/// </summary>
	public void DisableClick()
	{
		for (int i = 0; i < StoreItems.Count; i++)
		{
			StoreItems[i].RemoveClick();
		}
	}

	void OnDestroy()
	{
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
	}     
}
