/*
 * Checks a dead enemy's yaw every frame and calls SetSoliderAlertNeighbourAlert on its
 * NavEnemyMovement once the angle test passes. That call happens a single time. DeadSate turns the
 * check on, and mbCallOnce stops it after the first call. Two flags choose the test: a signed
 * range the yaw must leave, a signed range it must enter, or a plain 0–360 range it must enter.
 */
using UnityEngine;

// here you check the angle of enemy to your alert

public class EnemyKillOnTurn : MonoBehaviour {

    #region 

	private Transform mTrans;
    [SerializeField]
    private bool IsCheckRightLeft;
    [SerializeField]
    private bool IsActiveCheckRightLeft;
    [SerializeField]
    private float _AngleToCheckMin;
    [SerializeField]
    private float _AngleToCheckMax;

    private NavEnemyMovement _NavEnemyMovement;

    /// <summary>
    /// Set only through DeadSate; Update does nothing until it is true.
    /// </summary>
    private bool IsDead;
    private float mfAngleY;
    private bool mbCallOnce;

    #endregion

    void Awake()
    {
        mTrans = transform;

        mfAngleY = mTrans.eulerAngles.y;
    }
    void Start()
    {
        _NavEnemyMovement = GetComponent<NavEnemyMovement>();
    }

    #region

    void Update()
    {
        if (mbCallOnce == false)
        {
            if (IsDead == true)
            {
                mfAngleY = mTrans.eulerAngles.y;
                if (IsCheckRightLeft == true && IsActiveCheckRightLeft == false)
                {
                    if (mfAngleY > 180.0f)
                    {
                        // Same as subtracting 360, so 181–359 becomes -179 to -1. For example, 270
                        // becomes -90, and a range can then span both sides of zero.
                        mfAngleY = (mfAngleY - 180.0f) - 180.0f;
                    }
                    // This branch fires when the yaw is outside the range; the other two fire when
                    // it is inside.
                    if (mfAngleY < _AngleToCheckMin || mfAngleY > _AngleToCheckMax)
                    {
                        _NavEnemyMovement.SetSoliderAlertNeighbourAlert();
                        mbCallOnce = true;
                    }

                }
                else if(IsCheckRightLeft==true && IsActiveCheckRightLeft==true){

                    {
                        if (mfAngleY > 180.0f)
                        {
                            mfAngleY = (mfAngleY - 180.0f) - 180.0f;
                        }

                        if (mfAngleY > _AngleToCheckMin && mfAngleY < _AngleToCheckMax)
                        {
                            _NavEnemyMovement.SetSoliderAlertNeighbourAlert();
                            mbCallOnce = true;
                            Debug.Log("Please");
                        }

                    }
                }
                else if (IsCheckRightLeft == false)
                {
                    // The yaw is not normalized here, so the bounds are compared with raw 0–360
                    // eulerAngles.
                    if (mfAngleY > _AngleToCheckMin && mfAngleY < _AngleToCheckMax)
                    {
                        _NavEnemyMovement.SetSoliderAlertNeighbourAlert();
                        mbCallOnce = true;
                    }
                }
            }
        }
    }

    #endregion

    #region

    public void DeadSate(bool pState)
    {
        IsDead = pState;
    }

    #endregion
}
