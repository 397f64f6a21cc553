/*
 * Boss-stage controller. After loading, it shows the candy and the UFO, then after 2 s runs
 * Tutorial. The tutorial is shown only while a PlayerPrefs key is unset; either its first touch or
 * a skip calls StartGame. StartGame activates the boss intro effect, whose finish callback
 * switches to Play and starts the UFO. ShowSuccessEffect moves to Finish and calls FinishGame when
 * its effect ends.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class P002Fly : PBase
{
	public enum FlyStatus
	{
		IntroIn,
		Play,
		Finish,
	}
	
	P002Ufo ufo;
	P002Candy candy;
	public FlyStatus currentStatus;

	public List<GameObject> mBulletList = new List<GameObject>();

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P002;
	}
	
	protected override void SuperAwake()
	{
		base.SuperAwake();
		// The UFO's type also selects the boss shown in the intro effect.
		ufo = P002Ufo.LoadUfo();
		candy = CandyUtils.FindGameObject("Art","candy").GetComponent<P002Candy>();
		var ufoInAni = CandyUtils.FindGameObject("UI Root", "BossInEffect").GetComponent<BossEffect>();
		ufoInAni.SetFinishCallBack(
			() => {
				currentStatus = FlyStatus.Play;
				ufo.StartMove();
			}
		);
		ufoInAni.ChangeBoss(ufo.UfoType);
		// IntroIn stays in effect until the intro's finish callback sets Play; P002Candy only
		// accepts touch in Play.
		currentStatus = FlyStatus.IntroIn;
	}
	
	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
		// 出背包
		candy.FlyPoint();
		ufo.Happy();
		Common.PlaySoundEffect("Candy:p002_vo01");

		// 两秒后开始教学
		Sequence seq = DOTween.Sequence();
		// A DOTween sequence delays Tutorial by 2 seconds.
		seq.AppendInterval(2);
		seq.AppendCallback(()=>{
			Tutorial();
		});
	}

	public void ShowSuccessEffect()
	{
		currentStatus = FlyStatus.Finish;
		var successEffect = CandyUtils.FindGameObject("UI Root", "SuccessEffect").GetComponent<SuccessEffect>();
		successEffect.SetFinishCallBack(
			() => {
				FinishGame();
				successEffect.gameObject.SetActive(false);
			}
		);
		successEffect.gameObject.SetActive(true);
	}

    public void BulletBomb(GameObject go)
    {
        foreach (var item in mBulletList)
        {
            // Entries for destroyed bullets compare equal to null and are skipped.
            if (item == null)
                continue;
            if (item == go)
            {
                item.GetComponent<P002Bullet>().Bomb();
            }
            else
            {
                // The matching bullet explodes; every other bullet hides 0.2 s later.
                item.GetComponent<P002Bullet>().Invoke("Hide", 0.2f);
            }
        }
    }

    public void Tutorial()
    {
		// The key is set before the tutorial is shown, so later runs go straight to StartGame.
		if(PlayerPrefs.GetInt("IsTutorialFly2",0) == 0)
		{
			PlayerPrefs.SetInt("IsTutorialFly2",1);
			var tutorialGo = CandyUtils.FindGameObject("UI Root", "tutorial");
			CandyUtils.AutoSetLabel(tutorialGo);
			tutorialGo.SetActive(true);
	    	tutorialGo.AddComponent<NGUIEventDelegate>().OnTouchBegin += OnTurorialTouchBegin;
		}
		else
		{
			StartGame();
		}

    }

	void OnTurorialTouchBegin(NGUIEventDelegate sender)
	{
		var tutorialGo = CandyUtils.FindGameObject("UI Root", "tutorial");
		tutorialGo.GetComponent<Animator>().Play("tutorial@out");
		Sequence seq = DOTween.Sequence();
		seq.AppendInterval(0.5f);
		seq.AppendCallback(()=>{
			tutorialGo.SetActive(false);
		});

		// The game starts at once while the tutorial plays its out animation and is deactivated
		// 0.5 s later.
		StartGame();
	}

    void StartGame()
    {
        var ufoInAni = CandyUtils.FindGameObject("UI Root", "BossInEffect").GetComponent<BossEffect>();
        ufoInAni.gameObject.SetActive(true);
    }
}
