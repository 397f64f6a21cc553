/*
 * On contact with an object named exactly "candy", by collision or by trigger, the item disables
 * its collider so it reacts once and shrinks to zero over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class P002Icecream : MonoBehaviour
{
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.name == "candy")
		{
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			this.gameObject.transform.DOScale(Vector3.zero,0.5f);
		}
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "candy")
		{
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			this.gameObject.transform.DOScale(Vector3.zero,0.5f);
		}
	}
}
