/*
 * Each obstacle starts with its children disabled. Every frame it projects its left and right
 * edges into viewport space. When the left edge is in the right half of the screen, it activates
 * its children once and may trigger a photo. When the right edge leaves past the left side of the
 * screen, it destroys itself.
 */
using UnityEngine;

public class P001Obstacle : MonoBehaviour
{
    private PBase pbase;

	// 是否被触动过
	protected bool mIsAniStart = false;
	protected bool mIsHit = false;
	
	Camera mainCamera;
	Vector3 startPos;       // 首左偏移
	Vector3 endPos;         // 末右偏移
	Vector3 startPosView;   // 首左世界转屏幕点
	Vector3 endPosView;     // 末右世界转屏幕点
	protected Vector3 mLeftOffsetPos = Vector3.zero;
	
	protected virtual void Awake()
	{
        // 获取盒子碰撞器尺寸 存储左侧偏移
		mLeftOffsetPos = new Vector3(gameObject.GetComponent<BoxCollider2D>().size.x/2f, 0, 0);
        pbase = GameObject.Find("PBase").GetComponent<PBase>();
        mainCamera = Camera.main;
		DisableChildren();
	}

    // 全部禁用
    void DisableChildren()
    {
		int count = gameObject.transform.childCount;
		for (int i = 0; i < count; ++i)
		{
			gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	// 全部启用
	void EnableChildren()
    {
		int count = gameObject.transform.childCount;
		for (int i = 0; i < count; ++i)
		{
			gameObject.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

    #region 虚函数
    public virtual void Hit()
	{
	}
	public virtual void Hit(GameObject go)
	{
	}

	// 激活本障碍物的所有子对象
	public virtual void StartAni()
	{
		mIsAniStart = true;
		EnableChildren();

        // 尝试随机拍照
		if(Random.Range(0,100)<20) 
        {
            if(pbase.CheckCanTakePhoto())
            {
                pbase.TakePhotoInGame();
            }
        }
    }
	
    // 删除自己
	public virtual void EndAni()
	{
		mIsAniStart = false;
		Destroy(this.gameObject);
	}
	#endregion

	protected virtual void Update ()
	{
        // 计算本物体左右边界世界坐标
        startPos = transform.position - mLeftOffsetPos;
        endPos = transform.position + mLeftOffsetPos;
        //世界坐标转化为视口坐标
        startPosView = mainCamera.WorldToViewportPoint(startPos);
        endPosView = mainCamera.WorldToViewportPoint(endPos);

        // 启动动画 
        if(startPosView.x < 1 && startPosView.x > 0.5f)
        {
			if(!mIsAniStart && !mIsHit)
                StartAni();
		}
		// 可删除动画
		else if(endPosView.x < 0)
        {
			EndAni();
		}
		
	}
}
