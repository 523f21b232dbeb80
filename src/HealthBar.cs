/*
 * Scales this object's x axis to a health value over a maximum of 100, and shows _Base on every
 * update. SetPercentage takes an absolute value, while SetPercentageReduce subtracts damage from
 * the bar's own stored life.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	
	float mfMaxHealth = 100.0f;
	float mfLife = 100.0f;
	
	Vector3 mvInitScale;
	Vector3 mvSetScale;
	Transform mtTrans;

	[SerializeField]
	GameObject _Base;

	[SerializeField]
	SoldierAnimation _Animation;

	bool mbIsKnocked;

	[SerializeField]
	Transform _PlayerBarInScope;

	Vector3 _InitScaleScopeBar;
	Vector3 mvSetScaleScopeBar;


	void Awake () {
		mtTrans = transform;
		mvInitScale = mtTrans.localScale;
		mvSetScale = mvInitScale;
	}
	
	
	public void SetPercentage( float pPertcentage ) {
		_Base.SetActive( true );
 
		mvSetScale.x = mvInitScale.x * ( pPertcentage / mfMaxHealth );
		mtTrans.localScale = mvSetScale;
	}

	public void SetPercentageReduce( float pPertcentage ) {

		_Base.SetActive( true );

		mfLife -= pPertcentage;
		// Life is floored at zero, then _Animation gets state 8 and this bar's own object is
		// deactivated.
		if (mfLife <= 0) {
			mfLife = 0;

			_Animation.SetAnimationState( 8 );
			gameObject.SetActive( false );
		}

		// For example, 100 minus 5 damage leaves 95, giving an x scale of 0.95 times the start.
		mvSetScale.x = mvInitScale.x * ( mfLife / mfMaxHealth );
		mtTrans.localScale = mvSetScale;


	}
}
