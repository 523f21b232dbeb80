/*
 * Moves and turns an object by curves while active. The offset from its start along X, or along Z
 * if only _MoveZ is set, is the move curve times _Distance, and its Y angle is the rotation curve
 * times 180.
 */
using UnityEngine;
	
public class WalkAnimation : MonoBehaviour
{
	[SerializeField] private AnimationCurve _CurveMove;
	[SerializeField] private AnimationCurve _CurveRotation;

	[SerializeField] private float 	_Distance;
	[SerializeField] private float 	_Speed;

	[SerializeField] private bool 	_MoveX;
	[SerializeField] private bool 	_MoveZ;

	private bool 	mbIsActive;
	private Vector3 	mvInitPos;
	private Vector3 	mvSetPos;
	private Vector3 	mvSetAngle;
	[SerializeField] private float 	mfAniTime = 0;
	
	private Transform 	mtTrans;
	
	void Start()
	{
		mtTrans 	= transform;
		mvInitPos 	= mtTrans.position;
		mvSetPos 	= mvInitPos;
		mvSetAngle 	= mtTrans.eulerAngles;
	}

	public void SetWalkAnimation(bool pState)
	{
		mbIsActive = pState;
	}

	void Update()
	{
		if(mbIsActive)
		{
			// Time accumulates without bound, so the curves' wrap modes govern values past their
			// last key.
			mfAniTime += _Speed*Time.deltaTime;
			if(_MoveX)
			{
				mvSetPos.x = mvInitPos.x + _CurveMove.Evaluate(mfAniTime)*_Distance;
			}
			else if(_MoveZ)
			{
				mvSetPos.z = mvInitPos.z + _CurveMove.Evaluate(mfAniTime)*_Distance;
			}
			mvSetAngle.y = _CurveRotation.Evaluate(mfAniTime)*180;
			mtTrans.position = mvSetPos;
			mtTrans.eulerAngles = mvSetAngle;
		}
	}
}
