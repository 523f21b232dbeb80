/*
 * Drives one property of this object's transform from three AnimationCurves, one per axis, sampled
 * by a looping coroutine. OnEnable captures the starting transform and can start playback. Animate
 * restarts the coroutine for the chosen property from time zero, and StopAnimating or disabling
 * the object ends it. Position and scale add the curve values to the captured start, while
 * rotation writes the curve values straight into the local Euler angles.
 */
using UnityEngine;
using System.Collections;

public class AnimationWithCurves : ActionScript
{
	public eProperty     _ModifyProperty;
	
	public AnimationCurve _Xcurve;
	public AnimationCurve _Ycurve;
	public AnimationCurve _Zcurve;
	
	public bool           _SelfStart = true;
	public bool      _ConsiderInialValues = true;
	
	protected Vector3     mTargetVector = new Vector3(0,0,0);
	protected Vector3     mTargetRot    = new Vector3(0,0,0);
	protected Vector3     mInitialPos   = new Vector3(0,0,0);
	protected Vector3     mInitialRot   = new Vector3(0,0,0);
	protected Vector3     mInitialScale = new Vector3(0,0,0);
	
	protected Transform   mT_Transform;
	protected float       mfValue;
	
	
    
    // Use this for initialization
    void OnEnable() 
    {
    	mT_Transform = transform;
    	
    	// When this is off the initial vectors stay zero, so position and scale curves give
    	// absolute values.
    	if(_ConsiderInialValues)
    	{
    		mInitialPos = transform.position;
			mInitialRot = transform.localEulerAngles;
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
			// Stopping by name first makes a second Animate call restart from zero, instead of
			// leaving two coroutines writing to the same transform.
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
		// Only the coroutine for the current _ModifyProperty is stopped, so changing that field
		// during playback leaves the earlier coroutine running.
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
    		// Yielding first means the first sample is written one frame after Animate, not during
    		// the call itself.
    		yield return null;
    		mfValue += Time.deltaTime * LevelHandler._TimeScale;
            
            mTargetVector.x = _Xcurve.Evaluate(mfValue);
            mTargetVector.y = _Ycurve.Evaluate(mfValue);
            mTargetVector.z = _Zcurve.Evaluate(mfValue);
            
            // Example: a start scale of (1,1,1) and curves evaluating to (0.2,0.2,0) give a local
            // scale of (1.2,1.2,1).
            mT_Transform.localScale = mInitialScale + mTargetVector;
    	}
		
    }
    
    private IEnumerator StartAnimation_Position()
    {
    	mfValue = 0f;
    	while(true)
    	{
    		yield return null;
    		mfValue += Time.deltaTime * LevelHandler._TimeScale;
            
            mTargetVector.x = _Xcurve.Evaluate(mfValue);
            mTargetVector.y = _Ycurve.Evaluate(mfValue);
            mTargetVector.z = _Zcurve.Evaluate(mfValue);
            
            mT_Transform.position = mInitialPos + mTargetVector;
    	}
    }
    
    private IEnumerator StartAnimation_Rotation()
    {
    	mfValue = 0f;
    	
    	while(true)
    	{
    		yield return null;
    		mfValue += Time.deltaTime * LevelHandler._TimeScale;
            
            mTargetVector.x = _Xcurve.Evaluate(mfValue);
            mTargetVector.y = _Ycurve.Evaluate(mfValue);
            mTargetVector.z = _Zcurve.Evaluate(mfValue);
            mT_Transform.localEulerAngles = mTargetVector;
    	}
    }
    
    void OnDisable() 
    {
    	StopAnimating();
    }
}
