using UnityEngine;

public class SoldierAnimation : MonoBehaviour
{
	public GameHandler _Handler;

	public void SetAnimationState(int pState)
	{
	}

	public void SetOnHitByPlayer(int pDamage)
	{
	}
}//Class..
