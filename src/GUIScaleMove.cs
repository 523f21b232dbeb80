/*
 * Tweens localScale linearly between two serialized vectors, which are named as positions but
 * applied as scales. SetMovement activates the object, snaps it to the starting scale of the
 * chosen direction and resets the timer. Update then advances the timer at _Speed per second until
 * it reaches 1.
 */
using UnityEngine;

public class GUIScaleMove : MonoBehaviour 
{
    [SerializeField]
    Vector3 mvStartPos;
    [SerializeField]
    Vector3 mvEndPos;
    [SerializeField]
    float _Speed;
    [SerializeField]
    bool _OnCompleteActive;


    float mfTime;
    bool  mbIsForward;

    bool  mbIsActive;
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
            mtTrans.localScale = mvStartPos;
        }
        else
        {
            mtTrans.localScale = mvEndPos;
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
	void Update () 
    {
        if (mbIsActive)
        {
            mfTime += _Speed * Time.deltaTime;

            // Clamped to 1 so the last frame lands exactly on the target scale; with _Speed 2 the
            // tween takes 0.5 s.
            if (mfTime >= 1f)
            {
                mfTime = 1;
                mbIsActive = false;

                // Only a finished backward run hides the object, and only while _OnCompleteActive
                // is off.
                if (!mbIsForward && !_OnCompleteActive)
                {
                    gameObject.SetActive(false);
                }
            }

            if (mbIsForward)
            {
                mtTrans.localScale = lerp(mvStartPos, mvEndPos, mfTime);
            }
            else
            {
                mtTrans.localScale = lerp(mvEndPos, mvStartPos, mfTime);
            }
        }
	}
}
