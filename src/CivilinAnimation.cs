using UnityEngine;

public class CivilinAnimation : MonoBehaviour
{
	public void SetAnimationState(int pState)
	{
	}
}//Class..
