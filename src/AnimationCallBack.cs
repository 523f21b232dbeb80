using UnityEngine;

public class AnimationCallBack : MonoBehaviour
{
	public ShootFlameHandler GetShootFlameHandler()
	{
		return null;
	}
}//Class..
