using UnityEngine;

/// <summary>
/// The hit marker, shown for _ShowTime seconds after a shot lands.
/// </summary>
public class TargetEffect : MonoBehaviour
{
	[SerializeField]
	GameObject _Marker;
	[SerializeField]
	float _ShowTime = 0.5f;

	public void SetTargetEffect(bool pState)
	{
		_Marker.SetActive(pState);
		CancelInvoke("HideMarker");
		if (pState)
		{
			Invoke("HideMarker", _ShowTime);
		}
	}

	void HideMarker()
	{
		_Marker.SetActive(false);
	}
}//Class..
