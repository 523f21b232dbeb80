/*
 * Drains a timer bar from full to empty, then shows the explosion, marks the truck dead and raises
 * game over. A game over raised anywhere else also freezes the bar, through the Stop callback
 * registered in Start.
 */
using UnityEngine;

public class HealthBarAutoReduce : MonoBehaviour {
	

	[SerializeField]
	GameObject _Tanker;
	[SerializeField]
	GameObject _ExplotionPartical;
	[SerializeField]
	TruckNav _TruckNav;

	Vector3 mvInitScale;
	Vector3 mvSetScale;
	Transform mtTrans;
	
	[SerializeField]
	float _Duration;
	float mfTime;
	
	bool mbIsActive;

	GameHandler _Handler;
	
	void Start () {
		mtTrans = transform;
		mvInitScale = mtTrans.localScale;
		mvSetScale = mvInitScale;

		mbIsActive = true;

		_Handler = transform.root.GetComponent<CityLevelHandler>()._Handler;
		_Handler._EventHandler._CallBackGameOver += Stop;

	}
	
	float lerp( float pStart, float pEnd, float pTime) {
		return pStart + (pEnd - pStart) * pTime;
	}

	public void Stop() {
		mbIsActive = false;
	}
	
	
	void Update () {
		if (mbIsActive) {
			
			// _Duration is a rate, not a length of time: 0.25 brings mfTime to 1 in 4 seconds.
			mfTime += ( _Duration * Time.deltaTime );
			if (mfTime >= 1.0f) {
				mfTime = 1.0f;

				_ExplotionPartical.SetActive( true );
				_TruckNav.SetDead( true );

				Stop();

				_Handler._EventHandler.OnGameOver();
			}

			// x runs from 1 down to 0 as an absolute scale, while y and z keep their starting
			// values.
			mvSetScale.x = lerp( 1.0f , 0.0f , mfTime );
			mtTrans.localScale = mvSetScale;
		
		
		}
		
	}
}
