/*
 * Shows the info popup, built from a prefab under "UI Root" and opened with an animation.
 * SuperAwake localizes the title, hides the Facebook button, and shows the convert button,
 * disabled once a purchase is recorded. OnButtonClick branches on the clicked NGUI button's name
 * to close, send mail, rate or redeem a gift code. A successful redemption records the purchase,
 * removes ads and notifies store listeners.
 */
using System.Runtime.Remoting.Messaging;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using Encoding = System.Text.Encoding;

public class InfoDialog : PopupBoxBase
{
	/// <summary>
	/// Set in SuperAwake and enabled in OnBeginShow, so Awake must run before Show.
	/// </summary>
	Animator mAnimator;

	/// <summary>
	/// 显示对话框
	/// </summary>
	public static void ShowDialog()
	{
		GameObject dialog = Common.InstantiateDump("UI/InfoDialog/Prefabs/InfoDialog",
			GameObject.Find("UI Root"), true);
		dialog.GetComponent<InfoDialog>().Show(null, PopupMode.PopupByAnimation);
		Common.PlaySoundEffect("Common:popup");
	}


	protected override void SuperAwake()
	{
		base.SuperAwake();

		CandyUtils.SetSpriteNameByLang(WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "title"));
		WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "ButtonFacebook")
		       .SetActive(false);
		UIButton btn = WJUtils.FindComponent<UIButton>(this.gameObject, "ButtonConvert");
		btn.gameObject.SetActive(true);
		if (Common.IsInAppPurchased())
		{
			// A purchased state leaves the button visible but not clickable.
			btn.isEnabled = false;
		}

		mAnimator = this.gameObject.GetComponent<Animator>();
		GameObject go = CandyUtils.FindGameObject(this.gameObject, "icon");
		go.AddComponent<NGUIEventDelegate>().OnSingleClick += OnCandyClick;
	}

	private void OnCandyClick(NGUIEventDelegate sender)
	{
		Common.PlaySoundEffect("Common:click_normal");
	}

	protected override void OnBeginShow()
	{
		base.OnBeginShow();
		mAnimator.enabled = true;
	}

	/// <summary>
	/// It reads UIButton.current, so it only works when called from an NGUI button event.
	/// </summary>
	public void OnButtonClick()
	{
		string name = UIButton.current.name;
		if (name == "ButtonClose")
		{
			Hide();
		}
		else if (name == "ButtonFacebook")
		{
			WJUtils.OpenURL("http://studio.example/t+wxhp", false);
		}
		else if (name == "ButtonConvert")
		{
			// The callback is set before the gift-code screen opens and clears itself after
			// success, so a later success won't rerun this dialog's code.
			WJUtils.OnHuaWeiGiftCodeSuccessed = delegate() {
				WJUtils.SetInAppPurchased(
					StoreTemplate.Tem("GetAll")
					             .IapId,
					true);
				WJUtils.SetAdsRemoved(true);
				WJUtils.RemoveAds();

				Store.NotifyPurchasedCallback();
				WJUtils.FindComponent<UIButton>(this.gameObject, "ButtonConvert")
				       .isEnabled = false;
				WJUtils.OnHuaWeiGiftCodeSuccessed = null;
			};
				
			WJUtils.OpenHuaWeiGiftCode();
		}
		else if (name == "ButtonEmail")
		{
			WJUtils.SendEMail("contact@studio.example|关于超能小特工糖糖!(安卓)的反馈 V"
				+ WJUtils.GetThisAppVerName());
		}
		else if (name == "ButtonRate")
		{
			WJUtils.PromptForRating(string.Empty,
				"If you like this game please rate it to keep free updates coming. Thanks!",
				"http://appstore.huawei.com/app/CYOUR_HUAWEI_APP_ID", false);
		}
	}

	private void Hide()
	{
		// The out animation starts first, then the base Hide runs with no completion callback.
		this.gameObject.GetComponent<Animator>().Play("InfoDialog@Out");
		Hide(null, true);
		Common.PlaySoundEffect("Common:close");
	}
}
