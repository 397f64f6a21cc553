/*
 * Moves a candy ball left each frame until it either bursts on the candy through Bomb or shrinks
 * away past x -12. Both paths set mIsOver and disable the collider, so the ball stops moving and
 * cannot hit twice.
 */
using UnityEngine;
using DG.Tweening;

// UFO发射的糖球：向左飞，击中Candy时爆炸，出屏后消失
public class P002Bullet : MonoBehaviour
{
    public float speed = 6f;
    bool mIsOver;

    void Update()
    {
        if (mIsOver)
            return;
        transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);
        if (transform.position.x < -12)
            Hide();
    }

    public void Bomb()
    {
        mIsOver = true;
        GetComponent<Collider2D>().enabled = false;
        CandyUtils.ShowParticles("Particles/ballbomb", gameObject);
        Destroy(gameObject, 0.5f);
    }

    void Hide()
    {
        mIsOver = true;
        GetComponent<Collider2D>().enabled = false;
        transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => Destroy(gameObject));
    }
}
