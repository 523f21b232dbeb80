/*
 * Resolves a shot aimed at the centre of the sniper camera's view. SetShootCount counts the shot,
 * reports it to the event handler and casts a ray up to 1000 units. In single-ray mode only the
 * nearest hit is handled; otherwise every collider on the ray is, so one shot can pass through
 * several targets. Each hit alerts enemies, counts hits on living enemy soldiers and head shots,
 * flags friendly fire, and either hands the final enemy to the bullet animation or applies damage,
 * particles or dust directly. While that animation runs, Update keeps its end point on the last
 * hit object.
 */
using UnityEngine;

public class ShootHandler : MonoBehaviour
{
    [SerializeField]
    private GameHandler _Handler;

    [SerializeField]
    private Camera _SniperCamera;

    [SerializeField]
    private Transform _ShootTestPos;

    public GameObject _BulletPartical;
    public GameObject _BulletDustEffect;


    public GameObject _TargetPoint;
    public GameObject _BloodEffect;

    [SerializeField]
    private int miTotalHeadShots;
    
    public int miShootCount;
    private int miGunDamage;
    /// <summary>
    /// Viewport (0.5, 0.5) is the centre of the sniper camera's view.
    /// </summary>
    private Vector2 mvVeiwpointTotargetShoot = new Vector3(.5f, .5f);
    private Vector2 mvTargetCenterPoint = new Vector3(.5f, .5f);

    public WindMeter _WindMeter;
    private Vector2 mvWindDirection;
    
    private float mfWindSpeed;
    
    private float mfBulletWindSharp = 1f;
    private float mfMaximumWindSpeed = 2.6f;
    
    private int miHeadShotCount;
    private int miHeadShotEffectCount;

    /// <summary>
    /// Set when a hit brings enemieskilled up to the level's enemy total. A friendly hit clears it,
    /// and it is cleared again once the bullet animation has been started.
    /// </summary>
    public bool mbIsBulletEffectOn;

    private bool mbIsHeadShot;
    private bool mbIsTargetOn;

    private bool mbSingleRayCast;


    /// <summary>
    /// The last hit object that has a HitId. Update follows it while the bullet animation runs.
    /// </summary>
    private GameObject gObj;

    public int enemieskilled;
    private int checkcount;


    void Start()
    {
        // Every hit on an enemy deals 100 damage.
        miGunDamage = 100;
        enemieskilled = 0;
    }

    public void SetShootCount(int pCount)
    {
        miShootCount += pCount;
        _Handler._EventHandler.SetFireEvent(miShootCount);
        SetFire();
    }


    public int GetTotalHeadShot()
    {
        return miTotalHeadShots;
    }
    public void SetTotalHeadShot(int pValue)
    {
        miTotalHeadShots = pValue;
    }

    public void SetSingleRayCast(bool pState)
    {
        mbSingleRayCast = pState;
    }


    void SetFire()
    {
        mbIsTargetOn = true;
        Ray ray = _SniperCamera.ViewportPointToRay(mvVeiwpointTotargetShoot);
        RaycastHit[] hits;

        hits = Physics.RaycastAll(ray,1000f);

        RaycastHit hit;

       

        if (mbSingleRayCast)
        {
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                        RayCastOnHit(hit);
                        Debug.DrawLine(ray.origin, hit.point, Color.black, 5f);
                    }
        }
        else
        {
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider != null)
                {
                    RayCastOnHit(hit);
                }
                Debug.DrawLine(ray.origin, hit.point, Color.white, 5f);
            }
        }

            // Bullet count, sound and recoil happen even when the ray hits nothing.
            BulletCount.instance.SetDetectBullet();
        _Handler._SoundHandler.SetSfx("SniperGunshot1");
        _Handler._PlayerControl.SetShootEffect();

     
    }
   
    void Update()
    {
       if(_Handler._isBulletAnimating)
       {
               _Handler._BulletAnimation.SetEndPosition(gObj.transform.position);  
       } 
    }
    void RayCastOnHit(RaycastHit hit){
        mbIsHeadShot = false;

 // Every hit alerts infiltration enemies, scenery included.
 if(_Handler._InFiltrateHandler!=null)
 {
     _Handler._InFiltrateHandler.SetAlertEnemies();
 }

// Only a living enemy soldier counts toward enemieskilled and the head shots, not a friendly, a
// civilian or a body hit again.
if(hit.collider.GetComponent<HitId>())
{

gObj = hit.collider.transform.gameObject;
HitId lHitId = hit.collider.GetComponent<HitId>();
// A living enemy is a non-friendly with an animation that is not already dead. Civilians have no
// _Animation and fail this test.
bool lIsLivingEnemy = !lHitId._IsYourSolider && lHitId._Animation != null && !lHitId._Animation.GetIsDead();
//checking for head shot
                mbIsHeadShot = lIsLivingEnemy && hit.collider.GetComponent<HitId>().GetHitPlace() == eHitPlace.Head ? true : false;
                if (lIsLivingEnemy) enemieskilled++;
                if (_Handler._GUITutorial != null) _Handler._GUITutorial.SetTutorial(4);
				// For example, in a level with 3 enemies, the third living-enemy hit gets the
				// bullet animation instead of direct damage.
				if(lIsLivingEnemy && enemieskilled >= _Handler._EventHandler.miTotalEnimesLevel)
					{
						mbIsBulletEffectOn = true;
					}


                    
} 
               // if its Soldier shoot Nearby then mission failed
                if (hit.collider.gameObject.GetComponent<HitId>() != null  && hit.collider.gameObject.GetComponent<HitId>()._IsYourSolider)
							{
								 // Hitting a friendly cancels a pending bullet animation and marks
								 // the mission as failed through the event handler.
								 mbIsBulletEffectOn = false;
								_Handler._EventHandler._IsKilledFriendly = true;
							}

                

                if (_Handler._EventHandler.miTotalEnimesLevel >= 1)
                {
                    _Handler._CityLevelHandler._CurrentLevelImplementation.SetAlertAudioPlayer();
                   
                                    

                }

                if (mbIsHeadShot)
                {
                    miTotalHeadShots++;
                }

               
                if (mbIsBulletEffectOn)
                {


                    _Handler._SoundHandler.SetSfx("BullletTravel");
                    // The hit object is moved to the impact point, which then becomes the bullet
                    // animation's start. No damage is applied in this branch.
                    gObj.transform.position = hit.point;
                    _Handler._BulletAnimation.SetBulletEffect(gObj.transform.position);

                    _Handler._BulletAnimation.SetEnemyObject(hit.collider.GetComponent<HitId>()._Animation);
                    mbIsBulletEffectOn = false;
                    
                }
                else
                {
                    // mbIsTargetOn is set once per shot in SetFire, so the target effect shows
                    // only once even when the ray has several hits.
                    if (mbIsTargetOn)
                    {
                        _Handler._TargetEffect.SetTargetEffect(true);
                        mbIsTargetOn = false;
                    }

                    if (hit.collider.gameObject.GetComponent<HitId>() != null)
                    {
                        // Parenting the particles to the hit object makes them follow it.
                        GameObject pObj = Instantiate(_BulletPartical, gObj.transform.position, transform.rotation) as GameObject;
                        pObj.transform.parent =  gObj.transform;

                        if(hit.collider.gameObject.GetComponent<HitId>()._Animation != null)
                        {
                            hit.collider.gameObject.GetComponent<HitId>()._Animation.SetOnHitByPlayer(miGunDamage);
                        }
                        else if (hit.collider.gameObject.GetComponent<HitId>()._CivilinAnimation != null)
                        {
                            hit.collider.gameObject.GetComponent<HitId>()._CivilinAnimation.SetDead(true);
                        }
                    }
                    else
                    {

                        // Hits without a HitId alert the city level's enemies and leave dust at
                        // the impact point.
                        if (_Handler._CityLevelHandler != null)
							{
								_Handler._CityLevelHandler.SetAlertEnemies();
								_Handler._CityLevelHandler._CurrentLevelImplementation.SetAlertAudioPlayer();
							}
						GameObject pObj = Instantiate(_BulletDustEffect, hit.point, transform.rotation) as GameObject;
						
                    }


                }

    }


}
