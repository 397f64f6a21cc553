/*
 * Drives the find board, which shows the current target and plays its change, find and hide
 * animations. It reads findCount from the P007Find on the PBase object to choose a name from the
 * game's want-item list and to tell the last find from the others. FindOut either hides the board
 * or starts ChangeToNext. ChangeFinish shows the new target and calls the registered callback.
 */
using UnityEngine;
using DG.Tweening;
public class P007FindItemBoard : MonoBehaviour {

    public delegate void ChangeFinishCallback();
    private ChangeFinishCallback changeFinishCallback;



    private P007Find findScript;

    private GameObject findItemGo;
    private UISprite findItemSp;

    private Animator mAnimator;

	private GameObject mCorrectGo;
    private ParticleSystem correctParticle;
	// Use this for initialization
	void Awake () {
        this.findScript = GameObject.Find("PBase").GetComponent<P007Find>();
        this.findItemGo = CandyUtils.FindGameObject(this.gameObject,"findItem");
        this.findItemSp = this.findItemGo.GetComponent<UISprite>();

        this.mAnimator = this.gameObject.GetComponent<Animator>();

        this.mCorrectGo = CandyUtils.FindGameObject(this.gameObject,"correct");

        correctParticle = CandyUtils.FindGameObject(this.gameObject,"correctsmall_UI").GetComponent<ParticleSystem>();
	}

    public void SetChangeFinishCallback(ChangeFinishCallback callback){
        this.changeFinishCallback = callback;
    }

    public void StartChange(){
        Common.PlaySoundEffect("P007:p007_change");
    }
    public void ChangeFinish(){
        Common.StopSoundEffect("P007:p007_change");
        // After five finds there is no next target, so the callback is skipped and P007Find's
        // input stays locked.
        if(this.findScript.findCount >= 5){
            return;
        }
        // findCount is raised before FindOut, so after the first find, index 1 picks the second
        // target.
        string spriteName = Singleton<GameManager>.Instance.p007WantItemNameList[this.findScript.findCount];
		this.findItemSp.spriteName = spriteName;
		this.findItemSp.MakePixelPerfect();
		if(this.findScript.findCount == 0){
			CandyUtils.FindGameObject("UI Root","StartEffect").SetActive(true);
			Common.PlaySoundEffect("Candy:p007_vo03",2f);
		}


        if(this.changeFinishCallback != null){
            this.changeFinishCallback();
        }
    }

    public void ChangeToNext(){
		this.mCorrectGo.SetActive(false);
        this.findItemSp.color = Color.black;
        this.findItemSp.material = Resources.Load<Material>("UI/P007Find1/Materia/WhiteSpriteMat");
        // Restarts the change animation from its beginning on layer 0, with the target tinted
        // black.
        this.mAnimator.Play("FindItemBoard@ChangeAni",0,0);
    }

    public void Hide(){
        this.mAnimator.Play("FindItemBoard@Out");
    }
	public void FindOut(){

        correctParticle.Play();
		this.mCorrectGo.SetActive(true);
        this.mAnimator.Play("FindItemBoard@Find");

		// The two intervals total 1.3 s before the board decides to hide or change.
		Sequence sequence = DOTween.Sequence();
		sequence.AppendInterval(0.5f);
		sequence.AppendInterval(0.8f);

		sequence.AppendCallback(()=>{
			if(this.findScript.findCount >= 5){
				this.Hide();
			}else{
				this.ChangeToNext();
			}
		});
	}
}
