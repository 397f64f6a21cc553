/*
 * Obstacle that destroys itself when its parameterless Hit is called.
 */
using UnityEngine;

public class P001Speedup : P001Obstacle
{
	void Start ()
	{
	}
	
	public override void Hit ()
	{
		Destroy(this.gameObject);
	}
}
