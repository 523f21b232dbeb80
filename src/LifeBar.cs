/*
 * Drives a fill-image life bar, showing or hiding its base object, and asks the GameHandler's
 * event handler for game over when life reaches zero. SetActive(true) must run before
 * SetPercentage or SetPercentageReduce change anything, and SetActive also refills the bar to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour {

	[SerializeField]
	GameHandler  _Handler;

	Vector3 mvInitScale,mvSetScale;
	Transform mtTrans;

	[SerializeField]
	GameObject _Base;
	[SerializeField]
	Image _Bar;

	float mfMaxHealth=100f;

	float mfLife=100f;
	
	bool  mbIsKnocked,mbIsActive;
	bool mbIsInitCall;

	Vector3 _InitScaleScopeBar;
	Vector3 mvSetScaleScopeBar;

	void Awake(){
		if (_Handler == null) {

			// When the Inspector leaves the field empty, it falls back to the scene object named
			// "00 Handler".
			_Handler= GameObject.Find("00 Handler").GetComponent<GameHandler>();
		}//if null..
		InitCall ();

	}//Awake..

	void  InitCall()
	{
		mtTrans=transform;
		mvInitScale=mtTrans.localScale;
		mvSetScale=mvInitScale;
		mbIsInitCall=true;
	}//Init..
	
	
	public void SetActive(bool pState)
	{
		// Covers a SetActive call that arrives before Awake has run.
		if(!mbIsInitCall)
		{
			InitCall();
		}

		mbIsActive=pState;
		_Base.SetActive (pState);
		SetPercentage (100);
	}//SetActive..


	public void SetPercentage(float pPertcentage)
	{
		if(mbIsActive)
		{
			mfLife=pPertcentage;
			// Percentages map to a fill of 0 to 1, for example 75 becomes 0.75.
			_Bar.fillAmount =mfLife/100f;

		}


	}//SetPercentage..

	public void SetPercentageReduce(float pPertcentage)
	{

		// The bar needs three levels of parents above it, because this check walks up to the
		// great-grandparent.
		if (mbIsActive && transform.parent.parent.parent.gameObject) {
						if (mfLife == 0) {
								return;
						}//if..

						mfLife -= pPertcentage;
						float lPercentage = mfLife / 100;
		
						_Bar.fillAmount = lPercentage;

		
		
						// Example: life 10 reduced by 25 gives -15, which is clamped to 0 and
						// triggers game over once; later calls stop at the zero check above.
						if (mfLife <= 0) {
								Debug.Log (transform.parent.parent.parent.gameObject.name);
								mfLife = 0;
								_Handler._EventHandler.OnGameOver ();
			
						}//if life less than 0
				}//if init..
		
	}//SetPercentageReduce..


}//Class..
