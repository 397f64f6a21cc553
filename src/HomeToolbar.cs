/*
 * Runs the home screen's bottom toolbar of four buttons, whose references are set in the
 * Inspector. Start fits each child UIAnchor into the safe area and subscribes to the static
 * store-purchase and mute events. It also hides the store button when needed, picks the music
 * sprite and routes every button's click to one handler that branches on the GameObject's name.
 * OnDestroy removes both subscriptions. MoveOut and MoveIn shift the buttons off and back by the
 * same 0.3 world units, so they are meant to be called in pairs.
 */
using UnityEngine;
using System.Runtime.Remoting.Messaging;
using TORVILOR;
using DG.Tweening;

/// <summary>
/// 首页下方的按钮
/// </summary>
public class HomeToolbar : MonoBehaviour
{
	/// <summary>
	/// OnButtonClick matches on GameObject names, so these objects must be named "forParent",
	/// "info", "store" and "sound"; the music button counts as "sound".
	/// </summary>
	public GameObject mForParentBtn;
	public GameObject mInfoBtn;
	public GameObject mStoreBtn;
	public GameObject mMusicBtn;

	void Start()
	{
		var anchors = GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor uiAnchor in anchors)
		{
			HfNGUITools.SetUIAnchorInSafeArea(uiAnchor);
		}

		Store.OnStorePurchasedCallback += OnStoreCallback;
		// Both events are static, so the handlers must be removed in OnDestroy or they would keep
		// firing after this toolbar is gone.
		WJSound2D.OnMuteCallback += OnMuteCallback;

		//去掉Store按钮
		if (Common.IsInAppPurchased())
		{
			mStoreBtn.SetActive(false);
		}

		//new android rule:no more game button
		if (WJUtils.IsUseNewAndroidAdRule() && WJUtils.IsNetworkAvailable()
												&& WJUtils.GetChannelName() != "HUAWEI")
		{
			// Either this condition or the purchase check above is enough to hide the store
			// button.
			mStoreBtn.SetActive(false);
		}

		// Sprite 016 marks muted and 015 unmuted; OnMuteCallback must keep the same mapping.
		if (WJSound2D.Mute)
		{
			mMusicBtn.GetComponent<UISprite>().spriteName = "uiButton016";
		}
		else
		{
			mMusicBtn.GetComponent<UISprite>().spriteName = "uiButton015";
		}

		mForParentBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;
		mInfoBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;
		mStoreBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;
		mMusicBtn.AddComponent<NGUIEventDelegate>().OnSingleClick += OnButtonClick;

		CandyUtils.AutoSetLabel(mForParentBtn);
	}

	void OnDestroy()
	{
		Store.OnStorePurchasedCallback -= OnStoreCallback;
		WJSound2D.OnMuteCallback -= OnMuteCallback;
	}

	void OnStoreCallback()
	{
		// The mStoreBtn test uses Unity's object bool, which is false once the button has been
		// destroyed.
		if (Common.IsInAppPurchased() && mStoreBtn)
		{
			mStoreBtn.SetActive(false);
		}
	}

	void OnMuteCallback(bool isMute)
	{
		if (isMute)
		{
			mMusicBtn.GetComponent<UISprite>().spriteName = "uiButton016";
		}
		else
		{
			mMusicBtn.GetComponent<UISprite>().spriteName = "uiButton015";
		}
	}

	void OnButtonClick(NGUIEventDelegate sender)
	{
		string name = sender.name;
		// If WJUtils.CanClick rejects this name for the 0.5f window, the click plays no sound and
		// does nothing.
		if (!WJUtils.CanClick(name, 0.5f))
		{
			return;
		}

		WJSound2D.PlayEffect(name, false, 1f, 0f);

		if (name == "forParent")
		{
			WJUtils.ShowForParentDialog("YOUR_HUAWEI_APP_ID", "http://studio.example/for_parents.html");
		}
		else if (name == "store")
		{
			var panel = Store.ShowMainStore(string.Empty);
			// Only when the store panel opens are the other overlay buttons hidden; its close
			// callback shows them again.
			if (panel)
			{
				WJUtils.HideMoreGameButton();
				WJUtils.HideHuaweiSignInButton();
				panel.SetStoreCloseEnd(delegate ()
				{
					ShowMoreGameButton();
					WJUtils.ShowHuaweiSignInButton();
				});
			}
		}
		else if (name == "info")
		{
			InfoDialog.ShowDialog();
		}
		else if (name == "sound")
		{
			// This only flips the flag; the sprite is left to OnMuteCallback.
			WJSound2D.Mute = !WJSound2D.Mute;
		}
	}

	/// <summary>
	/// Moves instantly: forParent goes up 0.3 and the rest go down. For example, y 1.0 becomes 1.3,
	/// and a later MoveIn tweens it back to 1.0.
	/// </summary>
	public void MoveOut()
	{
		Vector3 pos = mForParentBtn.transform.position;
		pos.y += 0.3f;
		mForParentBtn.transform.position = pos;
		pos = mInfoBtn.transform.position;
		pos.y -= 0.3f;
		mInfoBtn.transform.position = pos;
		pos = mStoreBtn.transform.position;
		pos.y -= 0.3f;
		mStoreBtn.transform.position = pos;
		pos = mMusicBtn.transform.position;
		pos.y -= 0.3f;
		mMusicBtn.transform.position = pos;
	}

	public void MoveIn()
	{
		// Each target is read from the current position, so a MoveIn without a prior MoveOut still
		// shifts the buttons by a further 0.3.
		mForParentBtn.transform
		.DOMoveY(mForParentBtn.transform.position.y - 0.3f, 0.5f)
		.SetEase(Ease.OutBack);
		mInfoBtn.transform.DOMoveY(mInfoBtn.transform.position.y + 0.3f, 0.5f)
		.SetEase(Ease.OutBack);
		mStoreBtn.transform.DOMoveY(mStoreBtn.transform.position.y + 0.3f, 0.5f)
		.SetEase(Ease.OutBack);
		mMusicBtn.transform.DOMoveY(mMusicBtn.transform.position.y + 0.3f, 0.5f)
		.SetEase(Ease.OutBack);
	}

	private void ShowMoreGameButton()
	{
		WJUtils.ShowMoreGameButton(-1, -1, 74, 74, "YOUR_HUAWEI_APP_ID",
			"market://search?q=examplestudio&c=apps", '1', false);
	}
}
