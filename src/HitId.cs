/*
 * Data on a hit collider: side flag, animation links, body zone and hit point, read through simple
 * getters.
 */
using UnityEngine;

public class HitId : MonoBehaviour
{
    public bool _IsYourSolider;
    public SoldierAnimation _Animation;
    public NavCivilienMovement _CivilinAnimation;
    public eHitPlace _HitPlace;
    public Vector3 _HitPoint;

    public eHitPlace GetHitPlace()
    {
        return _HitPlace;
    }

    public Vector3 GetHitPoint()
    {
        return _HitPoint;
    }

}
