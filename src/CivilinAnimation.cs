using UnityEngine;

/// <summary>
/// Plays a civilian's clip for a state: 0 idle, 1 run, 2 die.
/// </summary>
public class CivilinAnimation : MonoBehaviour
{
	[SerializeField]
	string[] _Clips = { "Idle", "Run", "Die" };

	Animation mAnimation;

	public void SetAnimationState(int pState)
	{
		if (mAnimation == null) {
			mAnimation = GetComponent<Animation>();
		}
		mAnimation.CrossFade(_Clips[pState]);
	}//SetAnimationState..
}//Class..
