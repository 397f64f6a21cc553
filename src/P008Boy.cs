using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class P008Boy : NpcModel {

	private GameObject mChangeFaceParticleGo;
	private ParticleSystem mChangeFaceParticle;

	private GameObject rememberGo;

	public enum FaceSlotName{
		Eye = 0,
		Hair,
		Mouth,
		Nose
	}
    public Dictionary<FaceSlotName,int> mFaceData;

	private readonly List<string> allFaceSlotName = new List<string>(){"eye","hair","mouth","nose"};
    /// <summary>
    /// The name of the face file.
    /// </summary>
    private string faceFileName = "change/{0}/{0}{1}";

    public P008Boy() : base(){
        mFaceData = new Dictionary<FaceSlotName, int>();
    }

    override protected void Awake(){
        base.Awake();
    }

	protected void Start(){

		rememberGo = CandyUtils.FindGameObject(gameObject,"remember");
		SpriteRenderer rememberSr = rememberGo.GetComponent<SpriteRenderer>();
        rememberSr.sprite = Resources.Load<Sprite>("UI/P008Find2/Sprite/remember"+(CandyUtils.IsChinese()?"_cn":string.Empty));

        NormalFace(false);
        LoadCloth();
        TakeOffHat();
		if(isDefaultShowShadow){
			ShowShadow();
		}
    }

	public void LoadChangeParticle(int bossNo)
	{
		GameObject slotPos = CandyUtils.FindGameObject(gameObject, "particlePos");
		
		// instantiates the particle game object
		mChangeFaceParticleGo = WJUtils.InstantiatePrefab("Particles/p008_changeface1", slotPos);
		mChangeFaceParticleGo.transform.localPosition = Vector3.zero;
		            
        ParticleSystem ps = mChangeFaceParticleGo.GetComponent<ParticleSystem>();

        ps.Stop();
	}
    /// <summary>
    /// Changes the face slot.
    /// </summary>
    /// <param name="slotName">Slot name.</param>
    /// <param name="no">No.</param>
    public void ChangeFaceSlot(FaceSlotName slotName,int no)
    {
		string slot = allFaceSlotName[(int)slotName];
		string file = string.Format(faceFileName,slot,no);
        if(changeScript!=null)
        {
			changeScript.ChangeTexture(slot,file);
        }
    }

    private void OnEnable()
    {
    }

    private IEnumerator SetFace2()
    {
        yield return new WaitForEndOfFrame();
        SetFace();
    }

    /// <summary>
    /// Sets the face.
    /// When have some new face info,call this function
    /// and it will change the face to the last config set
    /// and if this npc have the changeface particle ,it will
    /// play it
    /// </summary>
    public void SetFace(bool playParticle = false)
    {
        foreach (var slot in mFaceData)
        {
            ChangeFaceSlot(slot.Key, slot.Value);
        }

        //play the change particle
        if (playParticle && isActiveAndEnabled)
        {
            mChangeFaceParticleGo.SetActive(true);
            mChangeFaceParticleGo.GetComponent<ParticleSystem>().Play();
			ShowRemember();
			Invoke("HideRemember",3);
			Common.PlaySoundEffect("P008:p008_facechange");
			Common.PlaySoundEffect("Monster:change");
			Common.PlaySoundEffect("Event:p007_even03_boy");
        }
        else
        {
            mChangeFaceParticleGo.SetActive(false);
        }
    }

	/// <summary>
	/// Sets the right face.
	/// If the last put config is right config
	/// then change the face to the right config
	/// And if this npc have the changeface particle ,it will
	/// play it
	/// </summary>
	public void SetRightFace(Dictionary<FaceSlotName,int> faceData,bool playParticle = false)
	{
		if(!isActiveAndEnabled){
			return;
		}
		foreach (var slot in faceData)
		{
			ChangeFaceSlot(slot.Key, slot.Value);
		}

		//play the change particle
		if (playParticle)
		{
			mChangeFaceParticleGo.SetActive(true);
			mChangeFaceParticleGo.GetComponent<ParticleSystem>().Play();
			ShowRemember();
            CancelInvoke("HideRemember");
			Invoke("HideRemember",3);
			Common.PlaySoundEffect("P008:p008_facechange");
			Common.PlaySoundEffect("Event:p007_even03_boy");
		}
		else
		{
			mChangeFaceParticleGo.SetActive(false);
		}
	}



	public void ShowRemember(){
		rememberGo.SetActive(true);
	}

    public void HideRemember()
	{
		if(transform.localScale.x < 0){
			rememberGo.transform.localScale = new Vector3(-1,1,1);
		}
        Debug.Log("Hide Remember");
        rememberGo.GetComponent<Animator>().Play("remember@Out");
    }


	public void NormalFace(bool isPlayParticle = false)
	{
		ChangeFaceSlot(FaceSlotName.Eye,0);
		ChangeFaceSlot(FaceSlotName.Hair,0);
		ChangeFaceSlot(FaceSlotName.Mouth,0);
		ChangeFaceSlot(FaceSlotName.Nose,0);
	}
}
