/*
 * Moves a shooter between random waypoints from _Targets and makes it face a randomly chosen
 * opponent whenever it stands still. Start places it on the first waypoint and schedules
 * SetTargetsMove, which picks a waypoint, starts the run and reschedules itself every 10 to 15
 * seconds. On arrival, Update applies the waypoint's animation and picks a new opponent.
 * SetTargetFire applies damage to that opponent's health bar.
 */
using UnityEngine;

public class NavTargetShoot : MonoBehaviour {

	public HealthBar _HealthBar;
	[SerializeField]
	float _EnemyShootDamage = 5.0f;
	[SerializeField]
	OpponentTarget _OpponentTarget;

	public Transform[] _Targets;

	Transform mTarget;
	Transform mEnemyTarget;
	NavMeshAgent mAgent;
	SoldierAnimation mAnimationState;

	bool mbIsDead;
	bool mbIsMove;

	// Use this for initialization
	void Start () {

		mAgent = GetComponent <NavMeshAgent>();
		mAnimationState = GetComponent <SoldierAnimation>();

		if (_Targets.Length > 0) {
			transform.position = _Targets[ 0 ].position;
			mAnimationState.SetAnimationState( (int)AnimationState.FireState1 );
		} else {
			Debug.Log("Target Not Assigned");
		}

		mAgent.enabled = true;

		// The int overload of Random.Range excludes its maximum, so the index stays inside
		// _Opponents.
		int pIndex = Random.Range( 0 , _OpponentTarget._Opponents.Length );
		SetLookAt( _OpponentTarget._Opponents[ pIndex ] );

		float pTime = Random.Range( 1.5f , 2.5f );
		Invoke ("SetTargetsMove", pTime );
	}

	public void SetTargetFire() {
		// Damage lands only when the faced opponent has a NavTargetShoot with a HealthBar
		// assigned.
		if (mEnemyTarget.GetComponent<NavTargetShoot>() != null && mEnemyTarget.GetComponent<NavTargetShoot>()._HealthBar != null) {
           			mEnemyTarget.GetComponent<NavTargetShoot>()._HealthBar.SetPercentageReduce( _EnemyShootDamage );
		}
	}

	void SetTargetsMove() {

		mTarget = _Targets[ Random.Range(0, _Targets.Length) ];
		mbIsMove = true;

		mAnimationState.SetAnimationState( (int)AnimationState.Run );

		Invoke ("SetTargetsMove", Random.Range(10.0f, 15.0f) );
	}

	void SetLookAt( Transform pTrans ) {

		mEnemyTarget = pTrans;

	}

	public void SetDead( bool pState ) {
		mbIsDead = pState;

		if (pState) {
			mbIsMove = false;
			mAgent.Stop();
		}
	}

	void Update() {

		if (mbIsDead) {
			return;
		}

		if (mbIsMove) {
			mAgent.SetDestination (mTarget.position);

			if (Vector3.Distance (mAgent.transform.position, mTarget.position) <= 2.0f && mAgent.remainingDistance <= 2.0f) {
				mbIsMove = false;
				mAgent.Resume();

				// A waypoint without a NavTargetAnimation falls back to the first firing state.
				if (mTarget.GetComponent<NavTargetAnimation>()) {
					mAnimationState.SetAnimationState( (int)mTarget.GetComponent<NavTargetAnimation>().GetState() );
				} else {
					mAnimationState.SetAnimationState( (int)AnimationState.FireState1 );
				}

				int pIndex = Random.Range( 0 , _OpponentTarget._Opponents.Length );
				SetLookAt( _OpponentTarget._Opponents[ pIndex ] );
			}
		} else if(mEnemyTarget != null) {
			transform.LookAt( mEnemyTarget );
		}
	}
}
