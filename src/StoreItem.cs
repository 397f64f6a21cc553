/*
 * Drives one product entry inside a Store. Start finds the parent Store and, for a mini store,
 * shows one of the generic BuyOne and BuyOneBig slots, renamed to the store key, and hides the
 * other. It then loads the StoreTemplate by object name, wires the buy and get-free buttons and
 * registers the item in the store's StoreItems. OnDoRefresh, run after Dirty, switches the entry
 * between its purchased and unpurchased looks. Purchases go through WJUtils.InAppPurchase with the
 * result routed to Store.OnNotifyIapCallback, while video unlocks arrive through
 * CheckIsGetFreeUnlock.
 */
using UnityEngine;
using DG.Tweening;

public class StoreItem : DirtyObject
{
	protected UISprite mBackground;
	protected UILabel mPrice;
	protected UISprite mPurchased;
	protected UIButton mButton;
	protected UILabel mGeo;
	protected UIButton mBuyButton;
	protected UIButton mGetFreeButton;
	protected UILabel mGetFreeNum;
	public Store TargetStore;
	private int mGetFreeNeedCount;
	private string mGetFreeKey = string.Empty;
	/// <summary>
	/// Looked up by object name in Start; the other methods read it without a null check, so they
	/// depend on Start having run.
	/// </summary>
	private StoreTemplate st;

	void Start()
	{
		TargetStore = NGUITools.FindInParents<Store>(this.gameObject);
		mBackground = GetComponent<UISprite>();
		mPrice = this.gameObject.FindGameObjectByNameInAllChildren("Price").GetComponent<UILabel>();
		GameObject go = this.gameObject.FindGameObjectByNameInAllChildren("Purchased");
		if (go != null)
		{
			mPurchased = go.GetComponent<UISprite>();
		}

		// 商店开启视频解锁功能
		if (Common.IsEnableVideoGetFree())
		{
			// With video unlock on, the mini store uses the BuyOne slot and hides BuyOneBig; with
			// it off, the roles swap. The kept slot takes the key as its name. For key "Clean",
			// the atlas is loaded from "UI/P202Store/Atlas/clean" and assigned to photo11 through
			// photo14, and the template lookup below uses "Clean".
			if (TargetStore.mMiniStoreKey != string.Empty &&
				this.gameObject.name == "BuyOne")
			{
				this.gameObject.SetActive(true);
				this.gameObject.name = TargetStore.mMiniStoreKey;
				UIAtlas atlasObj = Resources.Load<UIAtlas>("UI/P202Store/Atlas/" + this.gameObject.name.ToLower());
				for (int i = 1; i <= 4; i++)
				{
					UISprite photo = this.TargetStore.gameObject.FindGameObjectByNameInAllChildren("photo1" + i).GetComponent<UISprite>();
					photo.atlas = atlasObj;
				}
			}
			if (TargetStore.mMiniStoreKey != string.Empty &&
				this.gameObject.name == "BuyOneBig")
			{
				this.gameObject.SetActive(false);
				// Returning here skips registration, so store refreshes and DisableClick never
				// touch the hidden slot.
				return;
			}
		}
		// 商店关闭视频解锁功能
		else
		{
			if (TargetStore.mMiniStoreKey != string.Empty &&
				this.gameObject.name == "BuyOneBig")
			{
				this.gameObject.SetActive(true);
				this.gameObject.name = TargetStore.mMiniStoreKey;
				UIAtlas atlasObj = Resources.Load<UIAtlas>("UI/P202Store/Atlas/" + this.gameObject.name.ToLower());
				for (int i = 1; i <= 4; i++)
				{
					UISprite photo = this.TargetStore.gameObject.FindGameObjectByNameInAllChildren("photo1" + i).GetComponent<UISprite>();
					photo.atlas = atlasObj;
				}
				CandyUtils.AutoSetLabel(this.gameObject);
			}
			if (TargetStore.mMiniStoreKey != string.Empty &&
				this.gameObject.name == "BuyOne")
			{
				this.gameObject.SetActive(false);
				return;
			}
		}

		// 显示StoreUI额外光效
		if (TargetStore.mMiniStoreKey == this.gameObject.name &&
			!TargetStore.name.Contains("Mini"))
		{
			
			// The flash marks the item matching the key, only in the full store, and is sorted ten
			// above the store panel.
			ParticleSystem particle = CandyUtils.ShowParticles("Particles/store_flash", this.gameObject, -1f, false);
			particle.GetComponent<Renderer>().sortingOrder = TargetStore.GetComponent<UIPanel>().sortingOrder + 10;
		}

		st = StoreTemplate.Tem(this.gameObject.name);
		if (mPurchased != null)
		{
			CandyUtils.SetSpriteNameByLang(go);
		}

		mButton = GetComponent<UIButton>();
		GameObject buyGo = this.gameObject.FindGameObjectByNameInAllChildren("Buy");
		if (buyGo != null)
		{
			mBuyButton = buyGo.GetComponent<UIButton>();
			mBuyButton.onClick.Add(new EventDelegate(this, "OnClickBuy"));
		}
		GameObject getFreeGo = this.gameObject.FindGameObjectByNameInAllChildren("GetFree");
		if (getFreeGo != null)
		{
			mGetFreeButton = getFreeGo.GetComponent<UIButton>();
			mGetFreeButton.onClick.Add(new EventDelegate(this, "OnClickGetFree"));
			mGetFreeNum = getFreeGo.FindGameObjectByName("num").GetComponent<UILabel>();
			mGetFreeKey = this.st.GetFreeKey;
			mGetFreeNeedCount = this.st.GetFreeNeedCount;
			// 如果map中没有配置视屏解锁功能，不显示免费领取的按钮
			if (!Common.IsEnableVideoGetFree())
			{
				getFreeGo.SetActive(false);
			}
		}
		GameObject geoGo = this.gameObject.FindGameObjectByNameInAllChildren("CoinNum");
		if (geoGo)
		{
			mGeo = geoGo.GetComponent<UILabel>();
		}
		// 如果投有buy按钮，则为全玩
		if (mButton != null)
		{
			mButton.onClick.Add(new EventDelegate(this, "OnClickBuy"));
		}
		
		if (mPrice)
		{
			mPrice.text = Common.GetProductPriceByIapId(st.IapId);
		}

		// 如果没有视频解锁则下面按钮去掉视频解锁按钮
		if (st.GetFreeKey == string.Empty && mGetFreeButton != null)
		{
			mGetFreeButton.gameObject.SetActive(false);
			mGetFreeButton = null;
			mGetFreeNum = null;
		}
		// The get-free button starts hidden in every case; OnDoRefresh shows it again for an
		// unpurchased item when video unlock is on.
		if (mGetFreeButton != null)
		{
			mGetFreeButton.gameObject.SetActive(false);
		}
		
		GameObject disCount = this.gameObject.FindGameObjectByName("discount");
		if (disCount != null)
		{
			CandyUtils.SetSpriteNameByLang(disCount);
		}
        // Registration comes last, so every item in the list has its fields set.
        TargetStore.StoreItems.Add(this);
	}
	
	public void RemoveClick()
	{
		// Passing true includes inactive children, so buttons hidden now stay disabled if they are
		// shown later.
		BoxCollider2D[] boxs = this.gameObject.GetComponentsInChildren<BoxCollider2D>(true);
		foreach (BoxCollider2D box in boxs)
		{
			if (box)
			{
				box.enabled = false;	
			}
		}
	}
	
	protected void OnClickBuy()
	{
        // The callback is dropped when TargetStore is null.
        WJUtils.InAppPurchase(Store.PURCHASED_TAG, st.IapId,
			(int callbackTag, string callbackValue) => { if (TargetStore != null) TargetStore.OnNotifyIapCallback(callbackTag, callbackValue); });
	}

	protected void OnClickGetFree()
	{
		// When no video is ready, a localized tip is shown instead.
		if (WJUtils.IsGetFreeRewardVideoReady(false, string.Empty))
		{
			WJUtils.PlayGetFreeRewardVideo(StoreTemplate.Tem(this.gameObject.name).GetFreeKey, true, null);
		}
		else
		{
			ShowTips.Popup(StringsTemplate.Tem("@store:novideo").text, null);
		}
	}

	/// <summary>
	/// Called by Store after the video count is raised. With a needed count of 3, the third view
	/// gives 3 &gt;= 3: the item is unlocked, its IapId is marked purchased and the unlock effects
	/// play. Fewer views only play the add particle on the GetFree button. Redrawing is left to the
	/// Dirty call that follows.
	/// </summary>
	public void CheckIsGetFreeUnlock(string getFreeKey)
	{
		if (mGetFreeKey == getFreeKey)
		{
			if (GetFreePanel.GetVideoTimes(st.GetFreeKey) >= mGetFreeNeedCount)
			{
				GetFreePanel.GetUnlock (this.gameObject.name);
				WJUtils.SetInAppPurchased (st.IapId, true);
				Common.PlaySoundEffect ("Candy:p202_vo03");
				// 数数打点
				WJUtils.UmengEvent("watchToUnlock", st.GetFreeKey);
				CandyUtils.ShowParticles ("Particles/store_unlock", this.gameObject, 0.1F, true);
			}
			else
			{
				GameObject go = this.gameObject.FindGameObjectByNameInAllChildren("GetFree");
				ParticleSystem particle = CandyUtils.ShowParticles("Particles/store_adsadd", go, -1, true);
			}
		}
	}
	
	protected override void OnDoRefresh()
	{
		base.OnDoRefresh();

		// GetAll reads the overall purchase state, NoAds reads ad removal and is always hidden,
		// and any other key is checked on its own.
		bool isPurchased = false;
		if (st.key == "GetAll")
		{
			isPurchased = Common.IsInAppPurchased();
		}
		else if (st.key == "NoAds")
		{
			isPurchased = Common.IsAdsRemoved();
			this.gameObject.SetActive(false);
		}
		else
		{
			isPurchased = Common.IsPurchased(st.key);
		}

		if (isPurchased)
		{
			// The item's own collider is disabled only when the whole entry acts as a button.
			if (mButton != null)
			{
				GetComponent<Collider2D>().enabled = false;
			}
			if (mPurchased != null)
			{
				mPurchased.gameObject.SetActive(true);
			}
			mPrice.gameObject.SetActive(false);
			if (mGetFreeButton != null)
			{
				mGetFreeButton.gameObject.SetActive(false);
			}
			if (mBuyButton != null)
			{
				mBuyButton.gameObject.SetActive(false);
			}
			// In a mini store, buying the item that matches the key closes the store after one
			// second.
			if (TargetStore.name.Contains("StoreMini") &&
				TargetStore.mMiniStoreKey != string.Empty &&
				st.key == TargetStore.mMiniStoreKey)
			{
				TargetStore.DisableClick();
				TargetStore.Invoke("OnClickClose", 1f);
				CandyUtils.ShowParticles("Particles/store_minibuy", GameObject.Find("UI Root"), -1f, false);
				Common.PlaySoundEffect("Effect:store_unlock");
			}
		}
		else
		{
			if (mButton != null)
			{
				GetComponent<Collider2D>().enabled = true;
			}
			if (mPurchased != null)
			{
				mPurchased.gameObject.SetActive(false);
			}
			mPrice.gameObject.SetActive(true);
			mPrice.text = Common.GetProductPriceByIapId(st.IapId);
			if (mGetFreeButton != null)
			{
				if (Common.IsEnableVideoGetFree())
				{
					mGetFreeButton.gameObject.SetActive(true);
					// Shows the views so far over the views needed, for example "1/3".
					mGetFreeNum.text = string.Format("{0}/{1}", GetFreePanel.GetVideoTimes(st.GetFreeKey), st.GetFreeNeedCount);
				}
				else // 如果map中没有配置视屏解锁功能，不显示免费领取的按钮
				{
					mGetFreeButton.gameObject.SetActive(false);
				}
			}
			if (mBuyButton != null)
			{
				mBuyButton.gameObject.SetActive(true);
			}
		}
	}

    public void PlayUnlockParticle(string iapkey)
    {
        // Only the item whose IapId equals the callback value plays the particle.
        if (st.IapId == iapkey)
        {
            CandyUtils.ShowParticles("Particles/store_unlock", this.gameObject, 0.1F, true);
        }
    }
}
