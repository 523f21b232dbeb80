using UnityEngine;

public class BulletAnimation : MonoBehaviour
{
	public void SetBulletEffect(Vector3 pEnd)
	{
	}

	public void SetEndPosition(Vector3 pEnd)
	{
	}

	public void SetEnemyObject(SoldierAnimation pEnemy)
	{
	}

	public bool GetIsBulletAniActive()
	{
		return false;
	}
}//Class..
