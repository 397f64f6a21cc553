/*
 * A test page that finds two buttons under "UI Root" and wires their clicks. "changeNpc" destroys
 * the shown NPC and spawns a random model from Resources under "Panel". "changeCloth" asks that
 * model's NpcModel to change randomly. currentModel is the state both handlers share, so
 * changeCloth does nothing until changeNpc has spawned a model.
 */
using UnityEngine;
using System;

public class TestNpc : PBase
{
	public GameObject currentModel;
	// Use this for initialization
	void Start ()
	{
		var changeNpc = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root") , "changeNpc");
		if(changeNpc)
		{
			changeNpc.AddComponent<NGUIEventDelegate>().OnSingleClick += this.OnSingleClickChangeNpc;
		}

		var changeCloth = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root") , "changeCloth");
		if(changeCloth)
		{
			changeCloth.AddComponent<NGUIEventDelegate>().OnSingleClick += this.OnSingleClickChangeCloth;
		}


		SetSceneTouchEnable(true);
	}

	void OnSingleClickChangeCloth(NGUIEventDelegate sender)
	{
		if(currentModel)
		{
			currentModel.GetComponent<NpcModel>().RandomChange();
		}
	}

	void OnSingleClickChangeNpc(NGUIEventDelegate sender)
	{
		if(currentModel != null)
		{
			UnityEngine.Object.Destroy(currentModel);
		}

		// The integer Random.Range excludes its upper bound, so the enum values picked run from 1
		// through 7.
		var path = NpcBase.GetModelNameStr((NpcBase.ModelName)UnityEngine.Random.Range(1 , 8));
		currentModel =  NGUITools.AddChild(GameObject.Find("Panel"),Resources.Load("Spine/npc/Perfabs/" + path ) as GameObject);
		currentModel.transform.localScale = Vector3.one * 100;
		currentModel.transform.localPosition = new Vector3(0,0,0);
	}

	// Update is called once per frame
	void Update ()
	{

	}
	
	protected override PageNumber GetPageNum()
	{
		return PageNumber.P001;
    }
}
