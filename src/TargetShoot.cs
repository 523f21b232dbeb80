/*
 * Aims a soldier at opponents from OpponentTarget, choosing again every 5 seconds and turning
 * toward the current choice each frame. With _IsRunFront set, it first slides along _RunAxis for
 * _RunMaxTime seconds and then takes the firing state. SetPlayerAlsoAsTarget adds the player as a
 * possible target, and SetDead halts all of this.
 */
using UnityEngine;

public class TargetShoot : MonoBehaviour {
	
	
	[SerializeField]
	OpponentTarget _OpponentTarget;
	
	float mfLookAtTime;
	float mfMaxTime = 5;

	int miRandomIndex;

	[HideInInspector]
	public SoldierAnimation _TargetFireObj;

	[SerializeField]
	bool _IsRunFront;
	[SerializeField]
	float _DistanceRun;
	[SerializeField]
	Vector3 _RunAxis;
	[SerializeField]
	float _RunMaxTime;
	Vector3 mvTargetPos;
	float mfRunTime;

	bool mbIsDead;

	SoldierAnimation _Animations;

	Transform mtLookAtTrans;

	bool mbLookTarget = true;

	bool mbActiveSniper;
	Transform mtPlayer;

	// Use this for initialization
	void Start () {

		_Animations = GetComponent<SoldierAnimation>();

		mfLookAtTime = Time.time + mfMaxTime;

		SetLookAt (_OpponentTarget._Opponents [Random.Range (0, _OpponentTarget._Opponents.Length) ]);

		mfRunTime = Time.time + _RunMaxTime;
		mvTargetPos = transform.position + (_RunAxis * _DistanceRun);
	}

	void SetLookAt (Transform pTrans) {
		mtLookAtTrans = pTrans;
		transform.LookAt( mtLookAtTrans );
	}

	public void SetDead( bool pState ) {
		mbIsDead = pState;
	}

	public void SetPlayerAlsoAsTarget( Transform pPlayerTrs ) {
		mbActiveSniper = true;
		mtPlayer = pPlayerTrs;
		SetLookAt (mtPlayer);
	}

	void Update() {

		if (mbIsDead) {
			return;
		}

		if (_IsRunFront) {
			if( Time.time < mfRunTime ) {

				// Speed is fixed at 5 units per second. Time, not arrival, ends the run, so a
				// soldier that reaches the point early stands there until _RunMaxTime has passed.
				transform.position = Vector3.MoveTowards( transform.position, mvTargetPos, 5 * Time.deltaTime );

			} else {
				_IsRunFront = false;
				_Animations.SetAnimationState( (int)AnimationState.FireState1 );
			}
		}

		if ( mbLookTarget &&  Time.time >= mfLookAtTime ) {
			miRandomIndex = (Random.Range (0, _OpponentTarget._Opponents.Length));
			// The scan starts at a random index and does not wrap. With 4 opponents and a start of
			// 2, if 2 and 3 are both inactive the previous target stays.
			for (int i=miRandomIndex; i<_OpponentTarget._Opponents.Length; i++) {
				if( _OpponentTarget._Opponents[ i ].gameObject.activeSelf ) {
					SetLookAt (_OpponentTarget._Opponents [i]);
					_TargetFireObj = _OpponentTarget._Opponents [i].GetComponent<SoldierAnimation>();
					break;
				}
			}

			// In sniper mode the player is chosen half the time, but _TargetFireObj still keeps
			// the opponent just picked.
			bool pSniperState = Random.Range ( 0 , 2 ) == 0 ? true : false;
			if( mbActiveSniper && pSniperState ) {
				SetLookAt( mtPlayer );
			}

			mfLookAtTime = Time.time + mfMaxTime;
		}

		if (mtLookAtTrans != null) {
			transform.LookAt( mtLookAtTrans );
		}
	}


}
