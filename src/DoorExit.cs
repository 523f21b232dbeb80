/*
 * Slides this object along local X from its start position to _TargetXpos once, then stops.
 */
using UnityEngine;

public class DoorExit : MonoBehaviour
{
	[SerializeField] private float _TargetXpos;
	[SerializeField] private float _Speed;

	private Vector3 mvSetPos;
	private Vector3 mvInitPos;

	private float mfTime = 0;
	
	// Use this for initialization
	void Start()
	{	
		mvSetPos = transform.localPosition;
		mvInitPos = mvSetPos;
	}

	 private float lerp(float pStart, float pEnd, float pTime)
	{
		return pStart + (pEnd - pStart) * pTime;
	}
     
	private bool pStartAni = true;

	void Update()
	{
		if(pStartAni)
		{
			// mfTime runs from 0 to 1 at _Speed per second, so the slide lasts 1/_Speed seconds;
			// speed 0.5 gives two seconds.
			mfTime += _Speed*Time.deltaTime;
			mvSetPos.x = lerp(mvInitPos.x, _TargetXpos, mfTime);
			transform.localPosition = mvSetPos;
			if(mfTime >= 1f)
			{
				pStartAni = false;
			}
		}
	}
}
