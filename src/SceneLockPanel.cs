/*
 * Covers a locked scene until its key is unlocked. Popup builds the panel from a prefab and adds
 * this component with the key. Start wires the lock and get-free buttons, localizes the get-free
 * sprite and checks the lock once a second, then hides and destroys the panel once it is unlocked.
 * After 1 s it enables the buttons and opens the main store; at 1.5 s it shows get-free when video
 * get-free is enabled.
 */
using UnityEngine;
using DG.Tweening;
using System;
using TORVILOR;

/// <summary>
/// use like this:
/// SceneLockPanel.Popup(id);
/// </summary>

public class SceneLockPanel : PopupBoxBase
{
	protected UIButton mLockBtn;
	protected UIButton mGetFreeBtn;
	public string LockKey;

	public SceneLockPanel()
	{
	}

	public static void Popup(string lockKey)
	{
		GameObject panelInstance = WJUtils.InstantiatePrefab("UI/GetFree/Prefabs/SceneLockPanel",
			GameObject.Find("UI Root"));
		// The component is added at runtime, so LockKey is set before Start runs.
		SceneLockPanel panel = panelInstance.AddComponent<SceneLockPanel>();

		panel.LockKey = lockKey;
		panel.Show(0.3f, null, PopupMode.ScaleOutback);
	}

	void Start()
	{
		mLockBtn = WJUtils.FindComponent<UIButton>(this.gameObject, "lock");
		mLockBtn.onClick.Add(new EventDelegate(this, "OnClickLock"));
		// Lock clicks stay off until OnShowMiniStore, and get-free stays inactive until
		// OnShowGetFree.
		mLockBtn.GetComponent<BoxCollider2D>().enabled = false;
		mGetFreeBtn = WJUtils.FindComponent<UIButton>(this.gameObject, "getfree");
		mGetFreeBtn.onClick.Add(new EventDelegate(this, "OnClickGetFree"));
		mGetFreeBtn.gameObject.SetActive(false);

		string lang = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
		var getFreeSpr = WJUtils.FindComponent<UISprite>(this.gameObject, "getfree");
		if (lang == "chinese")
		{
			mGetFreeBtn.normalSprite = "entrance_cn";
			getFreeSpr.spriteName = "entrance_cn";
		}
		else
		{
			mGetFreeBtn.normalSprite = "entrance";
			getFreeSpr.spriteName = "entrance";
		}

		OnRefreshUI();
		// Invoke looks up methods by name string, so renaming these methods breaks the timers.
		this.InvokeRepeating("OnRefreshUI", 1, 1.0f);

		//连解锁界面都看不到就不读内购了
		this.Invoke("OnShowMiniStore", 1);
		this.Invoke("OnShowGetFree", 1.5f);
	}

	void OnShowMiniStore()
	{
		mLockBtn.GetComponent<BoxCollider2D>().enabled = true;
		mGetFreeBtn.GetComponent<BoxCollider2D>().enabled = true;
		Store.ShowMainStore(String.Empty);
	}

	void OnShowGetFree()
	{
		if (Common.IsEnableVideoGetFree())
		{
			mGetFreeBtn.gameObject.SetActive(true);
		}
	}

	void OnClickClose()
	{
		Hide(null, true);
	}

	void OnClickLock()
	{
		Store.ShowMainStore(String.Empty);
	}

	void OnClickGetFree()
	{
		GetFreePanel.Popup(LockKey);
	}

	void OnRefreshUI()
	{
		if (GetFreePanel.IsUnlock(LockKey))
		{
			// Polling stops first so Hide isn't called again; destruction waits for the hide
			// callback.
			CancelInvoke("OnRefreshUI");
			Hide(delegate() {
				Destroy(gameObject);
			}, false);
		}
	}
}
