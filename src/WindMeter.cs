/*
 * Owns the level's wind. SetWindControl(true) draws a random direction and speed, hands the angle
 * to WindDirection and a spin sign to WindFan, and shows them with the speed text; false hides
 * them. GetWindDirectionSpeed returns the true values, while the displayed speed jitters.
 */
using UnityEngine;

public class WindMeter : MonoBehaviour
{
	[SerializeField] private WindDirection _WindDirection;
	[SerializeField] private WindFan 		_WindFan;
	[SerializeField] private TextMesh 	_WindSpeedText;
	
	private bool  		mbStart = false;
	private float 		mfWindSpeed;
	private Vector2 	mvDirection = Vector3.zero;
	private float		mfDirAngle;
	private float 		mfVirtualSpeed;
	private float		mfVirtualDirAngle;
	private float 		mfDirDelay = 0;
	private float 		mfSpeedDelay = 0;
	private float 		mfMaximumWindSpeed = 2.6f;

	public void GetWindDirectionSpeed(out Vector2 pWindDir, out float pWindSpeed)
	{
		pWindDir = mvDirection;
		pWindSpeed = mfWindSpeed;
	}

	public void SetWindControl(bool pState)
	{
		mbStart = pState;
		if(mbStart)
		{
			// The integer overload gives whole degrees from 0 to 359.
			mfDirAngle = Random.Range(0, 360);
			mvDirection.x = Mathf.Cos(mfDirAngle*Mathf.Deg2Rad);
			mvDirection.y = Mathf.Sin(mfDirAngle*Mathf.Deg2Rad);
			mfWindSpeed = Random.Range(0.1f, mfMaximumWindSpeed);
			_WindDirection.SetDirectionAngle(mfDirAngle);
			_WindFan.SetWindFanDir(mvDirection.x > 0 ? -1: 1);
		}
		_WindFan.gameObject						.SetActive(mbStart);
		_WindDirection.gameObject				.SetActive(mbStart);
		_WindSpeedText.gameObject				.SetActive(mbStart);
	}

	void Update()
	{
		if(mbStart && Time.time > mfSpeedDelay)
		{
			mfSpeedDelay = Time.time + Random.Range(0.1f, 2f);
			mfVirtualSpeed = mfWindSpeed + Random.Range(-0.2f, 0.2f);
			// Truncates toward zero to two decimals and drops the sign; 1.2345 becomes 1.23.
			mfVirtualSpeed = Mathf.Abs((int)(mfVirtualSpeed*100)/100f);
			_WindSpeedText.text = mfVirtualSpeed+string.Empty;
		}
	}
}
