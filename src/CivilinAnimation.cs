using UnityEngine;

/// <summary>
/// Plays a civilian's clip for a state: 0 idle, 1 run, 2 die; an own civilian's death goes to
/// the event handler.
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
		// A civilian of the player's side who dies is the player's loss, as an own soldier's death is.
		if (pState == 2)
		{
			bool lIsOwn = false;
			foreach (HitId lHit in GetComponentsInChildren<HitId>())
			{
				lIsOwn |= lHit._IsYourSolider;
			}
			if (lIsOwn)
			{
				GameObject.Find("00 Handler").GetComponent<GameHandler>()._EventHandler.DeadStatus(true);
			}
		}
	}//SetAnimationState..
}//Class..
