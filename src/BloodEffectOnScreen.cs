/*
 * Fades a blood overlay drawn by a SpriteRenderer or, failing that, a UI Image on the same object.
 * Callers set or add alpha; while mbCoreActive is on, Update moves it back to zero at
 * _SpeedToReduce per second. While it is off, Update holds alpha at zero each frame, so splashes
 * only show while mbCoreActive is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodEffectOnScreen : MonoBehaviour
{
	private Color 			mColor;
	private SpriteRenderer 	_SpriteRenderer;
	private Image			_Image;
	private bool 			mbIsActive = false;
	[SerializeField] bool 	mbCoreActive = false;
	[SerializeField] float 	_SpeedToReduce = 0;

	void Start()
	{
		if(GetComponent<SpriteRenderer>() != (null))
		{
			_SpriteRenderer = GetComponent<SpriteRenderer>();
			mColor = _SpriteRenderer.color;
		}
		else if(GetComponent<Image>() != (null))
		{
			_Image = GetComponent<Image>();
			mColor = _Image.color;
		}
		mbIsActive = true;
	}

	public void Reset()
	{
		mbIsActive = false;
		mColor.a = 0;
		if(_SpriteRenderer != (null))
		{
			_SpriteRenderer.color = mColor;
		}
		else if(_Image != (null))
		{
			_Image.color = mColor;
		}
	}

	//set state
	public void SeActive(bool pState)
	{
		mbCoreActive = pState;
		mColor.a = 0;
	}
	
	public void SetBloodSplashScreen(float pValue)
	{
		mbIsActive = true;
		mColor.a = pValue;
	}

	public void SetBloodSplashScreenInc(float pValue)
	{
		mbIsActive = true;
		mColor.a += pValue;
	}
	
	void Update()
	{
		if(mbIsActive && mbCoreActive)
		{
			// Alpha drops by at most _SpeedToReduce×deltaTime and stops at 0; alpha 1 at speed 0.5
			// clears in two seconds.
			mColor.a = Mathf.MoveTowards(mColor.a, 0, _SpeedToReduce*Time.deltaTime);
			if(GetComponent<SpriteRenderer>() != (null))
			{
				_SpriteRenderer.color = mColor;
			}
			else if(GetComponent<Image>() != (null))
			{
				_Image.color = mColor;
			}

			if(mColor.a <= 0)
			{
				mbIsActive = false;
			}
		}
		else
		{
			mColor.a = 0;
			if(GetComponent<SpriteRenderer>() != (null))
			{
				_SpriteRenderer.color = mColor;
			}
			else if(GetComponent<Image>() != (null))
			{
				_Image.color = mColor;
			}
		}
	}
}
