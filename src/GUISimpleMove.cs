/*
 * Tweens world position linearly between two serialized points, forward or backward. SetMovement
 * activates the object, snaps it to the start of the chosen direction and resets the timer. Update
 * advances the fraction at _Speed per second, clamps it at 1 and stops.
 */
using UnityEngine;

public class GUISimpleMove : MonoBehaviour
{
    [SerializeField]
    Vector3 mvStartPos;
    [SerializeField]
    Vector3 mvEndPos;
    [SerializeField]
    float _Speed;

    float mfTime;
    bool mbIsForward;

    bool mbIsActive;
    Transform mtTrans;
    // Use this for initialization
    void Awake()
    {
        mtTrans = transform;
    }
    public void SetMovement(bool pIsForward)
    {
        gameObject.SetActive(true);
        if (pIsForward)
        {
            mtTrans.position = mvStartPos;
        }
        else
        {
            mtTrans.position = mvEndPos;
        }

        mbIsActive = true;
        mbIsForward = pIsForward;
        mfTime = 0;
    }

    Vector3 lerp(Vector3 pStart, Vector3 pEnd, float pTime)
    {
        return pStart + (pEnd - pStart) * pTime;
    }
    // Update is called once per frame
    void Update()
    {
        if (mbIsActive)
        {
            // With _Speed 0.5 a move takes 2 seconds.
            mfTime += _Speed * Time.deltaTime;

            if (mfTime >= 1f)
            {
                mfTime = 1;
                mbIsActive = false;

                // A finished backward move always hides the object, while a forward move leaves it
                // shown at mvEndPos.
                if (!mbIsForward)
                {
                    gameObject.SetActive(false);
                }
            }

            if (mbIsForward)
            {
                mtTrans.position = lerp(mvStartPos, mvEndPos, mfTime);
            }
            else
            {
                mtTrans.position = lerp(mvEndPos, mvStartPos, mfTime);
            }
        }
    }
}
