using UnityEngine;

public class CustomScrollItem : MonoBehaviour
{
	public void OnScrollValue(float pValue)
	{
	}
}//Class..
