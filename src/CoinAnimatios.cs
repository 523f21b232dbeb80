/*
 * Flies this object in a straight line from its start toward a point 1.5 units left of _Target and
 * can arc its height with _CurveY. The object is destroyed once progress passes 1; for example, an
 * _AnimationSpeed of 2 finishes in half a second. Progress uses unscaled time while timeScale is
 * zero, so the object still moves during a pause.
 */
using UnityEngine;

public class CoinAnimatios : MonoBehaviour
{
	[SerializeField]
	private bool IsYDirectionOff;
	public GameObject _Target;
	[SerializeField]
	private AnimationCurve _CurveY;

	[SerializeField]
	private float _AnimationSpeed;
	
	private Vector3 mStartPos;
	private Vector3 mEndPos;
	private bool mbIsBallMove;
	
	[SerializeField]
	private float mfHeightY = 2f;	
	private float mfTime = 0f;
	
	private System.DateTime mprevRealTime;
	private float mthisRealTime;
	
	void Start()
	{		
		mStartPos = gameObject.transform.position;
		Vector3 vtemp = _Target.transform.position;
		vtemp.x = vtemp.x - 1.5f;
		mEndPos = vtemp;
		mprevRealTime = System.DateTime.Now;
		mbIsBallMove	= true;
	}	
	
	private Vector3 GetPos(Vector3 pStart, Vector3 pEnd, float pTime) {
		
		return pStart + (pEnd - pStart) * pTime;
	}	
	
	void Update ()
	{			
		if(mbIsBallMove) {

			if(Time.timeScale == 0.0f) {
				mfTime += Time.unscaledDeltaTime * _AnimationSpeed;
			} else {
				mfTime += Time.deltaTime * _AnimationSpeed;
			}
			if(mfTime > 1f) {
				mfTime  = 1f;
				mbIsBallMove = false;
				Destroy(gameObject);
				
			}
			
			Vector3 npos = GetPos(mStartPos,mEndPos,mfTime);
			if(!IsYDirectionOff)
			npos.y  = mStartPos.y + mfHeightY * _CurveY.Evaluate(mfTime);
			transform.position = npos;
		} else {
			mthisRealTime = Time.realtimeSinceStartup;
		}
	}
}
