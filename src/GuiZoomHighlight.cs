using UnityEngine;

/// <summary>
/// Highlights the level monitor by zooming its target: in to _ZoomScaleMax, out to _ZoomScaleMin,
/// from the scale it shows, in 1/_ZoomingSpeed seconds.
/// </summary>
public class GuiZoomHighlight : MonoBehaviour
{
	[SerializeField]
	Transform _Target;
	[SerializeField]
	Vector3   _ZoomScaleMax;
	[SerializeField]
	Vector3   _ZoomScaleMin;
	[SerializeField]
	float     _ZoomingSpeed;

	float   mfTime = 1.0f;
	Vector3 mvStartScale;
	Vector3 mvEndScale;

	public void SetZoom(bool pState)
	{
		mfTime = 0.0f;
		mvStartScale = _Target.localScale;
		mvEndScale = pState ? _ZoomScaleMax : _ZoomScaleMin;
	}

	void Update()
	{
		if(mfTime < 1.0f)
		{
			mfTime = Mathf.Min(1.0f, mfTime + _ZoomingSpeed * Time.deltaTime);
			_Target.localScale = Vector3.Lerp(mvStartScale, mvEndScale, mfTime);
		}
	}
}//Class..
