/*
 * Animates a target's scale between two set sizes, then hides this object and runs a one-shot
 * callback. SetZoom snaps the scale to the start size and resets progress. Update then advances it
 * until it reaches 1.
 */
using UnityEngine;

public class ProgressBarContinuousMove : MonoBehaviour 
{
	[SerializeField]
	Transform _Target;
	[SerializeField]
	Vector3   _ZoomScaleMax;
	[SerializeField]
	Vector3   _ZoomScaleMin;
	[SerializeField]
	float     _ZoomingSpeed;

	float mfTime;
	bool  mbStartAni;
	bool  mbIsZoomOut;
	ReciverCallback _CallBack;
	public delegate void ReciverCallback();
	
	// Use this for initialization
	void Start () {
	}

	Vector3 lerp(Vector3 pStart , Vector3 pEnd , float pTime)
	{
		return pStart + (pEnd - pStart) * pTime;
	}

	public void SetZoom(bool pIsZoomOut , ReciverCallback pCallBack)
	{
		gameObject.SetActive(true);
		mbStartAni = true;
		mbIsZoomOut = pIsZoomOut;
		mfTime = 0.0f;
		_CallBack = pCallBack;

		if(mbIsZoomOut)
		{
			_Target.localScale = _ZoomScaleMin;
		}
		else
		{
			_Target.localScale = _ZoomScaleMax;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mbStartAni)
		{
			// With a speed of 2, progress goes from 0 to 1 in about half a second.
			mfTime += _ZoomingSpeed * Time.deltaTime;
			if(mfTime>=1.0f)
			{
				mfTime = 1.0f;
				mbStartAni = false;
				gameObject.SetActive(false);
				if(_CallBack!=null)
				{
					_CallBack();
					// Cleared after the call so it runs once for each SetZoom.
					_CallBack = null;
				}
			}

			// This still runs in the final frame after deactivation, with progress clamped to 1,
			// so the scale ends exactly on the target size.
			if(mbIsZoomOut)
			{
				_Target.localScale = lerp(_ZoomScaleMin , _ZoomScaleMax , mfTime);
			}
			else
			{
				_Target.localScale = lerp(_ZoomScaleMax , _ZoomScaleMin , mfTime);
			}
		}
	}
}
