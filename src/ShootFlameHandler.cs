/*
 * Shows a muzzle-flash sprite for 0.05 s on each trigger and, when a BulletRayHandler is set,
 * launches its bullet from this object's position. A trigger that arrives while the flash is still
 * visible is ignored entirely.
 */
using UnityEngine;
using System.Collections;

public class ShootFlameHandler : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer _Flame;

    [SerializeField]
    private BulletRayHandler _BulletRayHandler;


    void Start()
    {
        _Flame.gameObject.SetActive(false);
    }

    public void SetpBulletRayHandler(BulletRayHandler pBulletRayHandler)
    {
        _BulletRayHandler = pBulletRayHandler;
    }

    public void SetOnGunTrigger()
    {
        if (!_Flame.gameObject.activeSelf)
        {
            if (_BulletRayHandler != null)
            {
                _BulletRayHandler.SetBulletActive(transform.position);
            }

            _Flame.gameObject.SetActive(true);
            StartCoroutine(DeActiveFlame(0.05f));
        }

      
    }

    IEnumerator DeActiveFlame(float pSec)
    {
        yield return new WaitForSeconds(pSec);
        _Flame.gameObject.SetActive(false);
    }
}
