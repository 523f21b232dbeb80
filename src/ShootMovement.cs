/*
 * Keeps a movement direction that starts at front. SetMovementAnimation compares mfAngleMovement
 * against 45, 135, 225 and 315 in turn and assigns the direction of the first branch that matches.
 */
using UnityEngine;

public class ShootMovement : MonoBehaviour
{

    private float mfAngleMovement;

    private eDirMovement meCurrMove = eDirMovement.front;
    private enum eDirMovement
    {
        none,
        front,
        back,
        right,
        left
    };

    // Use this for initialization
    void Start()
    {
    }


    void SetMovementAnimation(float pDirAngle)
    {
        if (mfAngleMovement > 45f)
        {
            // The direction is reassigned only when it differs from the current one.
            if (meCurrMove != eDirMovement.back)
            {
                meCurrMove = eDirMovement.back;
            }
        }
        else if (mfAngleMovement > 135f)
        {
            if (meCurrMove != eDirMovement.left)
            {
                meCurrMove = eDirMovement.left;
            }
        }
        else if (mfAngleMovement > 225f)
        {
            if (meCurrMove != eDirMovement.front)
            {
                meCurrMove = eDirMovement.front;
            }
        }
        else if (mfAngleMovement > 315f || mfAngleMovement <= 45f)
        {
            if (meCurrMove != eDirMovement.right)
            {
                meCurrMove = eDirMovement.right;
            }
        }
    }
}
