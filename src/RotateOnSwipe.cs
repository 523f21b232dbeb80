/*
 * Turns this object about its Y axis toward a target position supplied through SetTargetPos, and
 * skips every frame while the main menu flag on LevelHandler is set. Each frame with a new target
 * eases the tracked position toward it. It then turns the horizontal change into a yaw offset
 * scaled by mfTouchSensitivity and applies that offset to the euler angles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RotateOnSwipe : MonoBehaviour
{
    private IList<int> listiTouchId = new List<int>();
    private bool mbrun;
    private bool mbtouchMove;
    private Vector3 mvMouseInitialPos;

    private float mfXOffSet;

    private float mfYOffSet;

    public float mfTouchSensitivity;
    public float mfMaxLim = 90;
    public float mfMinLim = -80;
    private int itouchID;

    private Vector3 mcurrentVelocity = new Vector3(0, 0, 0);
    private Vector3 deltaposition;
    private Vector3 mvCurrentPosition;
    private Vector3 mvTargetPos;
    private Vector3 mvInitialAngle;

    private Camera mainCamera;
    void Start()
    {
        mainCamera = Camera.main;
    }
    void Update()
    {
        if (LevelHandler._Instance.isMainMenuBtnClicked)
            return;
        GunMovement();
    }

    public void SetTargetPos (Vector2 Pos)
    {
        mvTargetPos = Pos;
    }

    public void GunMovement()
    {
        if (mvCurrentPosition == mvTargetPos)
            return;

        mvCurrentPosition = mvTargetPos;
        // Covers fixedDeltaTime × 4 of the gap, e.g. 0.02 × 4 = 0.08, so later frames find the
        // position still short of the target and keep easing until they compare equal.
        mvCurrentPosition = Vector2.Lerp(mvMouseInitialPos, mvCurrentPosition, Time.fixedDeltaTime * 4f);

        deltaposition = mvMouseInitialPos - mvCurrentPosition;
        mvMouseInitialPos = mvCurrentPosition;
        mfYOffSet -= deltaposition.x * Time.fixedDeltaTime * mfTouchSensitivity;

        transform.eulerAngles = Vector3.SmoothDamp(mvInitialAngle, mvInitialAngle + new Vector3(0, mfYOffSet, 0), ref mcurrentVelocity, Time.fixedDeltaTime * 0.0001f);
    }

    void SetSensitivityFactor()
    {
        mfTouchSensitivity = mfTouchSensitivity;
    }
}
