using UnityEngine;

/// <summary>
/// Takes the events of a soldier's fire clips: the muzzle flash with its bullet, and the shot at the
/// opponent where the soldier fights troops (NavTargetShoot).
/// </summary>
public class AnimationCallBack : MonoBehaviour
{
	public ShootFlameHandler GetShootFlameHandler()
	{
		return GetComponentInChildren<ShootFlameHandler>();
	}

	public void OnFire()
	{
		ShootFlameHandler lFlame = GetShootFlameHandler();
		if (lFlame != null)
		{
			lFlame.SetOnGunTrigger();
		}
		NavTargetShoot lTargetShoot = GetComponent<NavTargetShoot>();
		if (lTargetShoot != null)
		{
			lTargetShoot.SetTargetFire();
		}
	}
}//Class..
