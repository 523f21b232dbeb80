using UnityEngine;

public class BulletRayHandler : MonoBehaviour
{
	public void SetBulletActive(Vector3 pFrom)
	{
	}
}//Class..
