/*
 * Runs the P015 page. On awake one of the first three BG objects is shown at random. A scripted
 * intro then walks the wolf in, plays its happy animation and voice, and reveals the paper layer
 * and the Next button. The Next button is hidden while a snapshot is taken and restored
 * afterwards. Pressing it is ignored while the Snapshot object is active; otherwise it plays the
 * finish effects and ends the game one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class P015Makepaper : PBase {
    GameObject m_Wolf;
    SkeletonAnimation m_WolfAni;

    public GameObject PaperLayer;
#region snapshot
    GameObject Snapshot;
#endregion

#region  randomBG
    public GameObject[] BG;
#endregion
    GameObject paper;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P015;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        m_Wolf = CandyUtils.FindGameObject("Art", "wolf");
        m_WolfAni = m_Wolf.GetComponent<SkeletonAnimation>();
        // Integer Random.Range excludes the upper bound, so index is 0, 1 or 2 and BG needs at
        // least three entries.
        int index = Random.Range(0,3);
        BG[index].gameObject.SetActive(true);
    }

    protected override void DoSnapshot()
    {
        HideNextBtn();
        base.DoSnapshot();
    }

    protected override void OnNotifySnapshotAfter()
    {
        ShowNextBtn();
        base.OnNotifySnapshotAfter();
        HideAds();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        StartCoroutine(StartGame());
        paper = CandyUtils.FindGameObject("UI Root","paperLayer");
        paper.gameObject.SetActive(false);
    }

    public UISprite LoadingWhite;

    private void Update()
    {
        // Fades the white overlay by a fixed 0.02 per frame, so the speed depends on frame rate:
        // at 60 fps it takes about 50 frames to go from full alpha to zero.
        LoadingWhite.alpha -= 0.02f;
    }
    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(1f);
        // The wolf walk lasts 2 s, matching the wait below, after which the looping walk sound is
        // stopped.
        m_Wolf.transform.DOMove(new Vector3(0,-0.5f,0),2).SetEase(Ease.Linear);
        Common.PlaySoundEffect("Common:candy_walk", 0f, true, 1f, false, null);
        yield return new WaitForSeconds(2f);
        Common.StopSoundEffect("Common:candy_walk");
        m_WolfAni.AnimationState.SetAnimation(0, "aniHappy", true);
        Common.PlaySoundEffect("Wolf:p014_vo04");
        yield return new WaitForSeconds(2f);
        HideAds();
        paper.gameObject.SetActive(true);
        Snapshot = CandyUtils.FindGameObject("UI Root","Snapshot");
        ShowNextBtn();
        yield return new WaitForSeconds(0.5f);
        Common.PlaySoundEffect("P014:p014_readpaper");
        
    }

    protected override void OnClickNextButton()
	{
        if(Snapshot.activeSelf) {
            return;
        }
		base.OnClickNextButton();
		GameObject finish = GameObject.Find("finish");
		Common.PlaySoundEffect("Effect:finish_UI");
        Common.PlaySoundEffect("Common:win");
		finish.GetComponent<ParticleSystem>().Play();
        // Invoke delays FinishGame by 1 s so the finish particle and sounds play first.
        Invoke("DoFinish",1f);
	}
    void DoFinish() {
        FinishGame();
    }
}
