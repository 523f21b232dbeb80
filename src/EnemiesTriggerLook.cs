/*
 * When a HitParts collider whose HitId marks your soldier enters, NavEnemyMovement receives its
 * transform as the attack target.
 */
using UnityEngine;

public class EnemiesTriggerLook : MonoBehaviour
{

    #region 

    [SerializeField]
    private SoldierAnimation _Animations;
    [SerializeField]
    private NavEnemyMovement _NavEnemyMovement;
    /// <summary>
    /// Set true after the first target, so later entries are ignored.
    /// </summary>
    private bool mbIsStopCalculateTrigger;

    #endregion

    #region 

    void OnTriggerEnter(Collider pColl)
    {
        if (mbIsStopCalculateTrigger == false)
        {
            if (pColl.tag == "HitParts" && pColl.GetComponent<HitId>()._IsYourSolider)
            {
                _NavEnemyMovement.SetTargetAttack(pColl.transform);
                mbIsStopCalculateTrigger = true;

            }
        }
    }

    #endregion
}
