/*
 * Drives one chosen property of a UI object (world position, Euler rotation, local scale, or an
 * Image's fill, RGB colour or alpha) from up to three AnimationCurves sampled at a shared time
 * value. Start caches the initial values and can launch the animation, and Animate restarts the
 * one coroutine that matches _ModifyProperty. StopAnimating, which also runs when the object is
 * disabled, halts that coroutine. Each coroutine adds deltaTime times mfSpeed to mfValue every
 * frame and writes the curve samples with no end, so the curves' wrap modes decide what happens
 * past their last key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimationWithCurves_UI : ActionScript
{
	public bool _SelfStart = true;
	/// <summary>
	/// When false, the cached initial values keep their field defaults (zero vectors, white colour,
	/// zero fill), so the position, scale and fill curves act as absolute values rather than
	/// offsets.
	/// </summary>
	public bool _ConsiderInialValues = true;
	public eProperty_UI _ModifyProperty;
	public AnimationCurve _Xcurve;
	public AnimationCurve _Ycurve;
	public AnimationCurve _Zcurve;
	
	protected Transform mT_Transform;
	protected Vector3 mTargetVector = Vector3.zero;
	protected Color mTargetColor = new Color(1,1,1,1);
	protected Vector3 mInitialPos = Vector3.zero;
	protected Vector3 mInitialRot = Vector3.zero;
	protected Vector3 mInitialScale = Vector3.zero;
	protected Color mInitialColor = new Color(1,1,1,1);
	protected float mInitialFillValue;
	protected float mInitialAlpha;
	protected float mfValue;

	//Speed
	public float mfSpeed;

	Image mImage;

	void Start ()
	{
		mT_Transform = transform;

		// The fill, colour and alpha animations write through mImage, so they need an Image on
		// this same object.
		if(mT_Transform.GetComponent<Image>() != null) {
			mImage = ((Image)mT_Transform.GetComponent<Image>());
		}

		if(_ConsiderInialValues) {
			mInitialPos = transform.position;
			mInitialRot = transform.eulerAngles;
			mInitialScale = transform.localScale;
			
			if(mImage!=null) {
				mInitialColor = mImage.color;
				mInitialFillValue = mImage.fillAmount;
				mInitialAlpha = mImage.color.a;
			}
		}

		if(_SelfStart) {
			Animate();
		}
	}	
	

	public override void Animate() {
		mfValue = 0f;
		switch(_ModifyProperty) {						
			case eProperty_UI.Position:
				// Coroutines are started and stopped by name so that the string form of
				// StopCoroutine can find them. Stopping first keeps a repeated Animate call from
				// running two loops on the same property.
				StopCoroutine("StartAnimation_Position");
				StartCoroutine("StartAnimation_Position");
			break;
			case eProperty_UI.Rotation:
				StopCoroutine("StartAnimation_Rotation");
				StartCoroutine("StartAnimation_Rotation");
			break;			
			case eProperty_UI.Scale:
				StopCoroutine("StartAnimation_Scale");
				StartCoroutine("StartAnimation_Scale");
			break;
			case eProperty_UI.FillAmount:
				StopCoroutine("StartAnimation_Fill");
				StartCoroutine("StartAnimation_Fill");
			break;
			case eProperty_UI.color:
				StopCoroutine("StartAnimation_Color");
				StartCoroutine("StartAnimation_Color");
			break;

			case eProperty_UI.Alpha:
				StopCoroutine("StartAnimation_Alpha");
				StartCoroutine("StartAnimation_Alpha");
			break;
		}		
	}
	
	public override void StopAnimating () {
		switch(_ModifyProperty) {						
		case eProperty_UI.Position:
			StopCoroutine("StartAnimation_Position");
			break;
		case eProperty_UI.Rotation:
			StopCoroutine("StartAnimation_Rotation");
			break;			
		case eProperty_UI.Scale:
			StopCoroutine("StartAnimation_Scale");
			break;
		case eProperty_UI.FillAmount:
			StopCoroutine("StartAnimation_Fill");
			break;
		case eProperty_UI.color:
			StopCoroutine("StartAnimation_Color");
			break;
		case eProperty_UI.Alpha:
			StopCoroutine("StartAnimation_Alpha");
			break;
		}
		mfValue = 0f;
	}
	
	/// <summary>
	/// The curve output is added to the cached scale, so curves that stay at 0 leave the object
	/// unchanged. For example, mfSpeed 0.5 at 60 fps adds about 0.0083 per frame and reaches curve
	/// time 1 after two seconds.
	/// </summary>
	IEnumerator StartAnimation_Scale () {
		mfValue = 0f;
		while (true) {
			// Because the yield comes before the first write, nothing changes until the frame
			// after Animate.
			yield return null;
			mfValue += Time.deltaTime * mfSpeed;
			mTargetVector.x = _Xcurve.Evaluate(mfValue);
			mTargetVector.y = _Ycurve.Evaluate(mfValue);
			mTargetVector.z = _Zcurve.Evaluate(mfValue);
			mT_Transform.localScale = mInitialScale + mTargetVector;
		}
	}
	
	IEnumerator StartAnimation_Position () {
		mfValue = 0f;

		while (true) {
			yield return null;
			mfValue += Time.deltaTime * mfSpeed;
			mTargetVector.x = _Xcurve.Evaluate(mfValue);
			mTargetVector.y = _Ycurve.Evaluate(mfValue);
			mTargetVector.z = _Zcurve.Evaluate(mfValue);
			mT_Transform.position = mInitialPos + mTargetVector;
		}
	}
	
	IEnumerator StartAnimation_Rotation () {
		mfValue = 0f;
		while (true) {
			yield return null;
			mfValue += Time.deltaTime * mfSpeed;
			mTargetVector.x = _Xcurve.Evaluate(mfValue);
			mTargetVector.y = _Ycurve.Evaluate(mfValue);
			mTargetVector.z = _Zcurve.Evaluate(mfValue);
			// Unlike position and scale, rotation uses the curve values directly as Euler angles,
			// with no initial offset.
			mT_Transform.eulerAngles = mTargetVector;
		}
	}
	
	IEnumerator StartAnimation_Color () {
		mfValue = 0f;
		while (true) {
			yield return null;
			mfValue += Time.deltaTime * mfSpeed;
			mTargetColor.r = _Xcurve.Evaluate(mfValue);
			mTargetColor.g = _Ycurve.Evaluate(mfValue);
			mTargetColor.b = _Zcurve.Evaluate(mfValue);
			// Only RGB follow the curves, while alpha is held at the cached initial alpha.
			mTargetColor.a = mInitialColor.a;
			mImage.color = mTargetColor;
		}
	}

	IEnumerator StartAnimation_Fill () {
		mfValue = 0f;
		while (true) {
			yield return null;
			mfValue += Time.deltaTime * mfSpeed;
			// Only _Xcurve is used here, and its value is added to the initial fill amount.
			mImage.fillAmount = mInitialFillValue + _Xcurve.Evaluate(mfValue);
		}
	}

	IEnumerator StartAnimation_Alpha () {
		mfValue = 0f;
		while (true) {
			yield return null;
			mfValue += Time.deltaTime * mfSpeed;
			// The current colour is read each frame, so RGB set elsewhere is kept and only alpha
			// is replaced by _Xcurve.
			mTargetColor = mImage.color;
			mTargetColor.a = _Xcurve.Evaluate(mfValue);
			mImage.color = mTargetColor;
		}
	}

	void OnDisable () {
		StopAnimating();
	}
}
