/*
 * Spins a fan about Z at a drifting random rate; the sign from SetWindFanDir sets the direction.
 */
using UnityEngine;

public class WindFan : MonoBehaviour
{
	private Transform 	mtTrans;

	private float 		mfAngleZ = 0;
	private float 		mfFrequentValue;
	private float		mfDirZ;
	private float 		mfWindDelay = 0;
	void Start()
	{
		mtTrans = transform;
		mfDirZ = 1;
	}

	public void SetWindFanDir(float pDirZ)
	{
		mfDirZ = pDirZ;
	}
	
	void Update()
	{
		if(Time.time > mfWindDelay)
		{
			mfWindDelay = Time.time + Random.Range(2, 6f);
			// Every 2 to 6 seconds a new target of 200 to 500 degrees per second is picked.
			mfFrequentValue = Random.Range(200f, 500f);
		}
		mfAngleZ = Mathf.Lerp(mfAngleZ, mfFrequentValue, 5f*Time.deltaTime);
		mtTrans.Rotate(0, 0, mfDirZ*mfAngleZ*Time.deltaTime);
	}
}
