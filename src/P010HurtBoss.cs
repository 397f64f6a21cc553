/*
 * When something collides with this object, the sibling "p009_attack" particles are moved to the
 * first contact point and played, P010Run1.HurtMonkey is called, and the colliding object is
 * destroyed.
 */
using UnityEngine;

public class P010HurtBoss : MonoBehaviour {

    private ParticleSystem m_attackAni;
    private GameObject m_attackObj;
    private P010Run1 p010Run;

    void Start()
    {
         m_attackObj = transform.parent.Find("p009_attack").gameObject;
        m_attackAni = m_attackObj.GetComponent<ParticleSystem>();

        p010Run = GameObject.Find("PBase").GetComponent<P010Run1>();

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // The first contact point places the burst where the hit landed.
        m_attackObj.transform.position = collision.contacts[0].point;
        m_attackAni.Play();
        p010Run.HurtMonkey();
        Destroy(collision.gameObject);
    }
}
