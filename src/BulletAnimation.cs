using UnityEngine;

/// <summary>
/// The last kill's bullet-time shot: the bullet, with the bullet camera riding behind it, flies
/// from the scope to the target in _FlightTime seconds, then hits the soldier.
/// </summary>
public class BulletAnimation : MonoBehaviour
{
	[SerializeField]
	GameHandler _Handler;
	[SerializeField]
	Transform _Bullet;
	[SerializeField]
	float _FlightTime = 1f;
	[SerializeField]
	int _Damage = 100;

	Vector3 mvStart;
	Vector3 mvEnd;
	float mfTime;
	bool mbIsActive;
	SoldierAnimation mEnemy;

	public void SetBulletEffect(Vector3 pEnd)
	{
		mvStart = _Handler._EventHandler._SniperCamera.transform.position;
		mvEnd = pEnd;
		mfTime = 0;
		mEnemy = null;
		mbIsActive = true;
		_Bullet.gameObject.SetActive(true);
		MoveBullet();
		_Handler._isBulletAnimating = true;
		_Handler._EventHandler.OnBulletAnimation(true);
	}

	/// <summary>
	/// Follows the target while the bullet flies.
	/// </summary>
	public void SetEndPosition(Vector3 pEnd)
	{
		mvEnd = pEnd;
	}

	public void SetEnemyObject(SoldierAnimation pEnemy)
	{
		mEnemy = pEnemy;
	}

	public bool GetIsBulletAniActive()
	{
		return mbIsActive;
	}

	void Update()
	{
		if (!mbIsActive)
		{
			return;
		}
		mfTime += Time.deltaTime / _FlightTime;
		MoveBullet();
		if (mfTime < 1f)
		{
			return;
		}
		mbIsActive = false;
		if (mEnemy != null)
		{
			mEnemy.SetOnHitByPlayer(_Damage);
		}
		_Handler._EventHandler.OnBulletAnimation(false);
		_Handler._isBulletAnimating = false;
		_Bullet.gameObject.SetActive(false);
	}

	void MoveBullet()
	{
		_Bullet.position = Vector3.Lerp(mvStart, mvEnd, mfTime);
		_Bullet.LookAt(mvEnd);
	}
}//Class..
