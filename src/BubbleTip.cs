/*
 * Shows a tip object as a bubble that pops in, wobbles and shrinks away, using DOTween sequences
 * kept in the fields s, s2 and s3. StartAction waits startDelay and then hands off to MainAction.
 * When repeatForver is set, MainAction schedules itself again after restartDelay. StopTip hides
 * the object and clears its rotation.
 */
using UnityEngine;
using DG.Tweening;
public class BubbleTip : TipActionBase {

	// Use this for initialization
	void Start () {
        // Starts hidden at zero scale, so nothing shows until StartAction activates it.
        this.gameObject.SetActive(false);
        this.gameObject.transform.localScale = Vector3.zero;
	}

    protected override void StartAction(){
        s = DOTween.Sequence();
        s.AppendCallback(()=>{ 
            // Scale is reset before activation so the bubble grows from nothing even if an earlier
            // run was stopped partway.
            this.gameObject.transform.localScale = Vector3.zero;
            this.gameObject.SetActive(true); }
            );
        s.AppendInterval(startDelay);
        s.OnComplete(()=>
        {
            MainAction();
        }
        );
    }

    protected override void MainAction(){
        s2 = DOTween.Sequence();
        s2.AppendCallback(()=>{this.gameObject.SetActive(true);});
        // Pops in over 0.2 s, wobbles to +5, 0, -5 and 0 degrees three times, then shrinks, so
        // fourteen 0.2 s steps make one pass last 2.8 s.
        s2.Append(this.gameObject.transform.DOScale(1,0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,5),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,0),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,-5),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,0),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,5),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,0),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,-5),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,0),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,5),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,0),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,-5),0.2f));
        s2.Append(this.gameObject.transform.DOLocalRotate(new Vector3(0,0,0),0.2f));
        s2.Append(this.gameObject.transform.DOScale(0,0.2f));
        s2.OnComplete(()=>{
            this.gameObject.SetActive(false);
            if(repeatForver){
                // Each repeat waits restartDelay in a new sequence and then calls MainAction
                // again, which builds a new s2 for that pass.
                s3 = DOTween.Sequence();
                s3.AppendInterval(this.restartDelay);
                s3.OnComplete(()=>{
                    this.MainAction();
                    s3 = null;
                });
            }else{
                s2.Kill();
                s2 = null;
                this.gameObject.SetActive(false);
            }
        });
        s2.SetEase(Ease.Linear);
    }

    public override void StopTip(){
        base.StopTip();
        this.gameObject.SetActive(false);
        this.gameObject.transform.eulerAngles = new Vector3(0,0,0);
    }
}
