using UnityEngine;

/// <summary>
/// Holds the animation state that an agent takes on reaching this waypoint.
/// </summary>
public class NavTargetAnimation : MonoBehaviour {

	public EnemiesState _AniState;

	public EnemiesState GetState() {
		return _AniState;
	}

}
