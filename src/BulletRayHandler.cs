using UnityEngine;

/// <summary>
/// An enemy's bullet from its muzzle to the player: after its flight it lowers the life bar (which
/// counts only in life missions) and splashes blood on the screen.
/// </summary>
public class BulletRayHandler : MonoBehaviour
{
	[SerializeField]
	float _Speed = 200f;
	[SerializeField]
	float _Damage = 5f;
	[SerializeField]
	float _BloodSplash = 0.5f;

	CityLevelHandler mCityLevelHandler;

	public void SetBulletActive(Vector3 pFrom)
	{
		mCityLevelHandler = transform.root.GetComponent<CityLevelHandler>();
		Invoke("OnHitPlayer", Vector3.Distance(pFrom, mCityLevelHandler._BasePlayer.position) / _Speed);
	}

	void OnHitPlayer()
	{
		GameHandler lHandler = mCityLevelHandler._Handler;
		if (lHandler._EventHandler._IsGameOver)
		{
			return;
		}
		lHandler._LifeBar.SetPercentageReduce(_Damage);
		lHandler._BloodEffectOnScreen.SetBloodSplashScreenInc(_BloodSplash);
	}
}//Class..
