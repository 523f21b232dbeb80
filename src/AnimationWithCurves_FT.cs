/*
 * Plays the same per-axis curve animation as its base class, but captures the start in Start.
 * Curve time advances by the fixed timestep on each rendered frame, and LevelHandler._TimeScale is
 * applied only when the curves are sampled. Rotation is added to the object's starting world Euler
 * angles and written in world space.
 */
using UnityEngine;
using System.Collections;

public class AnimationWithCurves_FT : AnimationWithCurves 
{
    // Use this for initialization
    void Start() 
    {
    	mT_Transform = transform;
    	
    	if(_ConsiderInialValues)
    	{
    		mInitialPos = transform.position;
			// World-space angles are captured here because the rotation coroutine writes
			// eulerAngles, not localEulerAngles.
			mInitialRot = transform.eulerAngles;
			mInitialScale = transform.localScale;
    	}
    	
		if(_SelfStart) 
		{
			Animate();
		}
    }
    
    public override void Animate()
    {
		mfValue = 0f;
    	
		switch(_ModifyProperty)
		{
		case eProperty.Position:
			StopCoroutine("StartAnimation_Position");
			StartCoroutine("StartAnimation_Position");
			break;
		case eProperty.Rotation:
			StopCoroutine("StartAnimation_Rotation");
			StartCoroutine("StartAnimation_Rotation");
			break;
		case eProperty.Scale:
			StopCoroutine("StartAnimation_Scale");
			StartCoroutine("StartAnimation_Scale");
			break;
		}
    }
    
    public override void StopAnimating()
    {
		switch(_ModifyProperty)
		{
		case eProperty.Position:
			StopCoroutine("StartAnimation_Position");
			break;
		case eProperty.Rotation:
			StopCoroutine("StartAnimation_Rotation");
			break;
		case eProperty.Scale:
			StopCoroutine("StartAnimation_Scale");
			break;
		}
		mfValue = 0f;
    }
    
    
    private IEnumerator StartAnimation_Scale()
    {
    	mfValue = 0f;
    	while(true)
    	{
    		yield return null;
    		// Each frame adds the fixed timestep whatever the real frame length, so playback speed
    		// follows the frame rate. If fixedDeltaTime is 0.02, 50 frames reach time 1.0.
    		mfValue += Time.fixedDeltaTime;
            
            // The scale multiplies the total elapsed time, so changing _TimeScale during playback
            // jumps the curves. At time 1.0, switching the scale to 2 samples the curves at 2.0.
            mTargetVector.x = _Xcurve.Evaluate(mfValue * LevelHandler._TimeScale);
            mTargetVector.y = _Ycurve.Evaluate(mfValue * LevelHandler._TimeScale);
            mTargetVector.z = _Zcurve.Evaluate(mfValue * LevelHandler._TimeScale);
            
            mT_Transform.localScale = mInitialScale + mTargetVector;
    	}
		
    }
    
    private IEnumerator StartAnimation_Position()
    {
    	mfValue = 0f;
    	while(true)
    	{
    		yield return null;
    		mfValue += Time.fixedDeltaTime;
            
            mTargetVector.x = _Xcurve.Evaluate(mfValue * LevelHandler._TimeScale);
            mTargetVector.y = _Ycurve.Evaluate(mfValue * LevelHandler._TimeScale);
            mTargetVector.z = _Zcurve.Evaluate(mfValue * LevelHandler._TimeScale);
            
            Debug.Log("mTargetVector.x__" +mTargetVector.x);
            mT_Transform.position = mInitialPos + mTargetVector;
    	}
    }
    
    private IEnumerator StartAnimation_Rotation()
    {
    	mfValue = 0f;
    	
    	while(true)
    	{
    		yield return null;
    		mfValue += Time.fixedDeltaTime;
            
            // Each axis is offset from the captured start angle, unlike the base class, which
            // writes the curve values directly.
            mTargetRot.x = mInitialRot.x + _Xcurve.Evaluate(mfValue * LevelHandler._TimeScale);
            mTargetRot.y = mInitialRot.y + _Ycurve.Evaluate(mfValue * LevelHandler._TimeScale);
            mTargetRot.z = mInitialRot.z + _Zcurve.Evaluate(mfValue * LevelHandler._TimeScale);
            
            mT_Transform.eulerAngles = mTargetRot;
    	}
    }
    
    void OnDisable() 
    {
    	StopAnimating();
    }
}
