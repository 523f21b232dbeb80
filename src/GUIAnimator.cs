using System;
using UnityEngine;

/// <summary>
/// Moves and scales its GUIItem between the layouts kept for each animated state, in unscaled time
/// so that it also runs while the game is paused.
/// </summary>
public class GUIAnimator : MonoBehaviour
{
	[Serializable]
	public class StateLayout
	{
		public eAnimatedStateType _Type;
		public Vector3 _Position;
		public Vector3 _Scale = Vector3.one;
	}

	[SerializeField]
	StateLayout[] _States = new StateLayout[0];
	[SerializeField]
	float _Duration = 0.25f;

	StateLayout mFrom;
	StateLayout mTo;
	float mfTime;
	Action mAction;

	StateLayout GetLayout(eAnimatedStateType pType)
	{
		for (int i = 0; i < _States.Length; i++)
		{
			if (_States[i]._Type == pType)
			{
				return _States[i];
			}
		}
		return null;
	}

	void Apply(StateLayout pFrom, StateLayout pTo, float pTime)
	{
		transform.localPosition = Vector3.Lerp(pFrom._Position, pTo._Position, pTime);
		transform.localScale = Vector3.Lerp(pFrom._Scale, pTo._Scale, pTime);
	}

	public void LoadAnimationStateWithType(eAnimatedStateType pType)
	{
		SetAnimationStateWithType(pType);
	}

	/// <summary>
	/// Snaps to the state's layout at once.
	/// </summary>
	public void SetAnimationStateWithType(eAnimatedStateType pType)
	{
		StateLayout lLayout = GetLayout(pType);
		if (lLayout != null)
		{
			mTo = null;
			Apply(lLayout, lLayout, 1);
		}
	}

	/// <summary>
	/// Returns true when it will call pAction later, once the move has finished; an immediate
	/// change, or a state with no layout, calls nothing back.
	/// </summary>
	public bool AnimateToState(eAnimatedStateType pType, Action pAction, bool pImmediate)
	{
		StateLayout lLayout = GetLayout(pType);
		if (lLayout == null)
		{
			return false;
		}
		if (pImmediate)
		{
			SetAnimationStateWithType(pType);
			return false;
		}
		mFrom = new StateLayout { _Position = transform.localPosition, _Scale = transform.localScale };
		mTo = lLayout;
		mfTime = 0;
		mAction = pAction;
		return true;
	}

	void Update()
	{
		if (mTo == null)
		{
			return;
		}
		mfTime += Time.unscaledDeltaTime / Mathf.Max(_Duration, 0.0001f);
		Apply(mFrom, mTo, mfTime);
		if (mfTime >= 1)
		{
			mTo = null;
			Action lAction = mAction;
			mAction = null;
			if (lAction != null)
			{
				lAction();
			}
		}
	}
}//Class..
