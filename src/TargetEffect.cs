using UnityEngine;

public class TargetEffect : MonoBehaviour
{
	public void SetTargetEffect(bool pState)
	{
	}
}//Class..
