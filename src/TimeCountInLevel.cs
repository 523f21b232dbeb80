using UnityEngine;

public class TimeCountInLevel : MonoBehaviour
{
	public void SetDetectTime(float pMinutes, float pSeconds)
	{
	}

	public void SetActive(bool pState)
	{
	}
}//Class..
