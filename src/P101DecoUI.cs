/*
 * Runs a decoration panel. Awake finds its child buttons and hooks up click handlers. It tracks at
 * most one open P101DecoBoard, keyed by the name of the button that opened it. The phone, monitor
 * and desk buttons swap boards in place, while sign, house and newspaper leave for other scenes
 * through pbase. Back closes any board, plays "DecoUILayerOut" and disables its own collider until
 * OnDecoOutFinish hides the panel, shows pbase's UI again and invokes closeCallback.
 */
using UnityEngine;


public class P101DecoUI : MonoBehaviour {

	public delegate void OnCloseCallback();

	private Animator mDecoUiAnimator;
	private GameObject mBackGo;
	private P101Main pbase;
	private UILabel mHeartNumLbl;
	private P101DecoBoard mCurrentDecoBoard;
	/// <summary>
	/// Name of the button whose board is open, or empty when none is; always cleared together with
	/// mCurrentDecoBoard.
	/// </summary>
	private string currentShowDecoTypeStr = string.Empty;

	public OnCloseCallback closeCallback;
	
	void Awake()
	{
		mDecoUiAnimator = gameObject.GetComponent<Animator>();
		mBackGo = WJUtils.FindGameObjectByName(gameObject, "Back");
		mBackGo.AddComponent<NGUIEventDelegate>().OnSingleClick += OnBackClick;
		
		// Needs a GameObject named "PBase" carrying P101Main to exist when Awake runs.
		pbase = GameObject.Find("PBase").GetComponent<P101Main>();
		mHeartNumLbl = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "num").GetComponent<UILabel>();

		// These three buttons share one handler, which tells them apart only by the GameObject
		// name.
		CandyUtils.FindGameObject(gameObject, "btn_phone").AddComponent<NGUIEventDelegate>().OnSingleClick += OnDecoBtnClick;
		CandyUtils.FindGameObject(gameObject, "btn_monitor").AddComponent<NGUIEventDelegate>().OnSingleClick += OnDecoBtnClick;
		CandyUtils.FindGameObject(gameObject, "btn_desk").AddComponent<NGUIEventDelegate>().OnSingleClick += OnDecoBtnClick;
		
		//离开签名
		CandyUtils.FindGameObject(gameObject, "btn_sign").AddComponent<NGUIEventDelegate>().OnSingleClick += OnSignClick;
		
		//报纸
		CandyUtils.FindGameObject(gameObject, "btn_newspaper").AddComponent<NGUIEventDelegate>().OnSingleClick += OnNewspaperClick;

		//遮罩
		CandyUtils.FindGameObject(gameObject, "mask").AddComponent<NGUIEventDelegate>().OnSingleClick += OnMaskClick;
		
		//装饰玩偶
		CandyUtils.FindGameObject(gameObject, "btn_house").AddComponent<NGUIEventDelegate>().OnSingleClick += OnHouseClick;
		
		SetHeartNum();
	}

	void OnSignClick(NGUIEventDelegate sender)
	{
		if (!WJUtils.CanClick("sign", 0.5f)) return;
		Common.PlaySoundEffect("Common:click_normal");
		CandyUtils.ShowParticles("Particles/correctsmall", CandyUtils.FindGameObject("Art", "displayPic"));
		pbase.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P013), "Loading2");
	}
	
	void OnHouseClick(NGUIEventDelegate sender)
	{
		if (!WJUtils.CanClick("house", 0.5f)) return;
		Common.PlaySoundEffect("Common:click_normal");
		pbase.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P031), "Loading2");
	}

	void OnNewspaperClick(NGUIEventDelegate sender)
	{
		if (!WJUtils.CanClick("newspaper", 0.5f)) return;
		Common.PlaySoundEffect("Common:click_normal");
		CandyUtils.ShowParticles("Particles/correctsmall", CandyUtils.FindGameObject("Art", "newspaperPic"));
		pbase.GotoScene(Singleton<GameManager>.Instance.GetSceneName(PageNumber.P014), "Loading2");
	}

	void OnMaskClick(NGUIEventDelegate sender)
	{
		// Only closes an open board; tapping the mask with nothing open does nothing.
		if (mCurrentDecoBoard != null) 
		{
			mCurrentDecoBoard.Close();
			mCurrentDecoBoard = null;
			currentShowDecoTypeStr = string.Empty;
		}
	}

	void OnDecoBtnClick(NGUIEventDelegate sender)
	{
		string senderName = sender.name;
		//如果想要打开的已经显示了，则不处理
		if (currentShowDecoTypeStr == senderName)
			return;
		//如果之前已有显示，则先关闭当前显示
		if (mCurrentDecoBoard != null) 
		{
			mCurrentDecoBoard.Close();
			mCurrentDecoBoard = null;
			currentShowDecoTypeStr = string.Empty;
		}

		mCurrentDecoBoard = P101DecoBoard.LoadDecoBoard(sender.gameObject, this.gameObject);
		currentShowDecoTypeStr = senderName;
	}
	
	/// <summary>
	/// Awake runs once, so the heart count is refreshed here each time the panel is re-enabled.
	/// </summary>
	void OnEnable()
	{
		SetHeartNum();
		Common.PlaySoundEffect("P101:p101_changeWood");
	}
	
	public void SetCloseCallback(OnCloseCallback callback)
	{
		// Replaces any earlier callback; the public field can also be assigned directly.
		closeCallback = callback;
	}

	void OnBackClick(NGUIEventDelegate sender)
	{
		if (mCurrentDecoBoard != null) 
		{
			mCurrentDecoBoard.Close();
			mCurrentDecoBoard = null;
			currentShowDecoTypeStr = string.Empty;
		}
		mDecoUiAnimator.Play("DecoUILayerOut");
		// Stays disabled until OnDecoOutFinish, so Back cannot restart the out animation midway.
		mBackGo.GetComponent<BoxCollider2D>().enabled = false;
		Common.PlaySoundEffect("P101:p101_changeWood");
		Common.PlaySoundEffect("Common:button");
	}

	public void OnDecoOutFinish()
	{
		mBackGo.GetComponent<BoxCollider2D>().enabled = true;
		this.gameObject.SetActive(false);
		pbase.SetUiVisible(true);
		// The callback runs only after the panel is inactive and pbase's UI is visible again.
		if (closeCallback != null)
		{
			closeCallback();
		}
			
	}
	
	public void SetHeartNum()
	{
		mHeartNumLbl.text = Singleton<GameManager>.Instance.GetHeartNum().ToString();
	}
}
