/*
 * Each frame, moves every listed target by this object's movement since the last frame times that
 * target's ratio, so a ratio of 0.5 follows at half speed. lastPosition is reset in Awake and
 * OnEnable, so movement made while disabled is not passed on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxScroll : MonoBehaviour
{
    private Vector3 lastPosition;
    [System.Serializable]public  struct ParallaxRatio
    {
        public GameObject target;
        public float ratio;
    }
    public List<ParallaxRatio> targetObjectsRatio = new List<ParallaxRatio>();

    void Update()
    {
        var offset = transform.position - lastPosition;
        if (!offset.Equals(Vector3.zero))
        {
            foreach (var item in targetObjectsRatio)
            {
                item.target.transform.position += offset * item.ratio;
            }
        }

        lastPosition = transform.position;
    }

    public void ExcuteUpdate()
    {
        Update();
    }

    void Awake()
    {
        lastPosition = transform.position;
    }

    void OnEnable()
    {
        lastPosition = transform.position;
    }
}
