/*
 * Wobbles a wind arrow around the angle set by SetDirectionAngle.
 */
using UnityEngine;

public class WindDirection : MonoBehaviour
{
	private Transform 	mtTrans;

	private float		mfVirtualDirAngle;
	private float 		mfDirDelay = 0;
	private float 		mfDirAngle;
	private Vector3 	mvSetAngle;

	void Start()
	{
		mtTrans = transform;
		mvSetAngle = mtTrans.eulerAngles;
	}

	public void SetDirectionAngle(float pAngle)
	{
		mfDirAngle = pAngle;
		mvSetAngle.z = mfDirAngle;
	}

	void Update()
	{
		if(Time.time > mfDirDelay)
		{
			mfDirDelay = Time.time + Random.Range(0.5f, 1f);
			// Every 0.5 to 1 s a target 5 to 10 degrees past the set angle is picked; z then eases
			// toward it each frame.
			mfVirtualDirAngle = mfDirAngle + Random.Range(5f, 10f);
		}
		mvSetAngle.z = Mathf.Lerp(mvSetAngle.z, mfVirtualDirAngle, 5f*Time.deltaTime);
		mtTrans.eulerAngles = mvSetAngle;
	}
}
