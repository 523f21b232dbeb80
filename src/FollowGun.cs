/*
 * Caches its own Transform in Start; Unity calls LateUpdate after every Update.
 */
using UnityEngine;

public class FollowGun : MonoBehaviour 
{
    public Transform target;
    private Transform mTrans;
    public float smoothing;

    void Start()
    {
        mTrans = transform;
    }


    void LateUpdate()
    {
    }
}
