using UnityEngine;

public class Rotation : MonoBehaviour
{
	public void SetActive(bool pState)
	{
	}
}//Class..
