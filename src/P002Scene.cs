/*
 * Page for the P002 scene. Its lifecycle overrides only call the PBase versions, and its own
 * behaviour is reporting PageNumber.P002.
 */
using UnityEngine;

public class P002Scene : PBase
{
	protected override void SuperAwake()
	{
		base.SuperAwake();
	}
	
	protected override void SuperStart()
	{
		base.SuperStart();
	}
		
	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
	}
	
	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P002;
	}
}
