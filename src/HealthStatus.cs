/*
 * Each SetOnFire takes _LifeAbility from a 100-point pool, floored at zero, and passes the
 * remainder to the HealthBar.
 */
using UnityEngine;

public class HealthStatus : MonoBehaviour {

	public HealthBar _HealthBar;
	public float _LifeAbility;

	float mfHealth = 100;
	
	public void SetOnFire() {

		mfHealth -= _LifeAbility;
		if (mfHealth <= 0) {
			mfHealth = 0;
		}

		_HealthBar.SetPercentage( mfHealth );
	}

}
