/*
 * Finish page that polls its timeline after loading. When the timeline stops, or the next button
 * is clicked, FinishGame runs once, guarded by mIsShowFinish.
 */
using UnityEngine;
using UnityEngine.Playables;

public class P002Finish : PBase
{
	bool mIsShowFinish;

	PlayableDirector playable;

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P002_1;
	}
	
	protected override void SuperAwake()
	{
		base.SuperAwake();
		playable = GameObject.Find("Art").GetComponent<PlayableDirector>();
	}
	
	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
		ShowNextBtn();
		// Polls about every 16 ms, starting after 0.1 s.
		InvokeRepeating("CheckIsIntroTimelineFinish",0.1f,0.016f);
	}
	protected override void OnClickNextButton()
	{
		base.OnClickNextButton();
		if(!mIsShowFinish)
		{
			FinishGame();
			mIsShowFinish = true;
			// Clicking next jumps the timeline to its end and stops the polling.
			playable.time = playable.duration;
		}
		CancelInvoke("CheckIsIntroTimelineFinish");
	}
	void CheckIsIntroTimelineFinish()
	{
		if(playable.state != PlayState.Playing)
		{
			CancelInvoke("CheckIsIntroTimelineFinish");
			if(!mIsShowFinish)
			{
				FinishGame();
				mIsShowFinish = true;
				HideNextBtn();
			}
		}
	}
}
