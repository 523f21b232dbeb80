using UnityEngine;

/// <summary>
/// Spins a tyre about its x axis at _Speed degrees per second while active.
/// </summary>
public class Rotation : MonoBehaviour
{
	[SerializeField]
	float _Speed = 360f;
	[SerializeField]
	bool _IsActive = true;

	public void SetActive(bool pState)
	{
		_IsActive = pState;
	}//SetActive..

	void Update()
	{
		if (_IsActive) {
			transform.Rotate(_Speed * Time.deltaTime, 0, 0);
		}
	}//Update..
}//Class..
