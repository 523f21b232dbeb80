/*
 * Walks one agent to a single target and raises game over when it arrives; the target comes from
 * SetTarget, or from Start when _InitStart is set. SetCivilenAlert latches after its first call,
 * so movement starts only once. Later SetTarget calls only change mtTarget, which Update keeps
 * re-sending while the agent is still moving. SetDead is also one-way, and once it fires Update
 * does nothing.
 */
using UnityEngine;
public class NavSimpleMove : MonoBehaviour {

	[SerializeField]
	Transform _Target;
	[SerializeField]
	bool _InitStart;
	[SerializeField]
	EnemiesState _DefaultEnemiesState = EnemiesState.Run;

	bool mbIsMove;
	Vector3 mtTarget;
	GameHandler _Handler;
	NavMeshAgent mAgent;

	SoldierAnimation mAnimationState;

	int miTargetIndex;
	bool mbIsAttack;

	bool mbIsDead;

	Transform TargetToAttack;

	bool mbIsAlert;

	Vector3 mvCurrEulerAngle = Vector3.zero;
	Vector3 mvCurrPos = Vector3.zero;

	float mfGameOverDelay = 3.0f;

	void Awake () {
		mAgent = GetComponent<NavMeshAgent>();
	}
	// Use this for initialization
	void Start () {
		_Handler = transform.root.GetComponent<CityLevelHandler>()._Handler;
		mAgent = GetComponent<NavMeshAgent>();
		mAnimationState = GetComponent<SoldierAnimation>();

		mvCurrEulerAngle = transform.eulerAngles;
		mvCurrPos = transform.position;

		if (_InitStart) {
			SetTarget (_Target.position);
		}
	}

	public void SetTarget(Vector3 pPos) {

		mtTarget = pPos;
		SetCivilenAlert(true);
	}

	public void SetDead( bool pState ) {

		// A false call does nothing. The first true call plays Die, records the pose and stops the
		// agent, and any later call is ignored.
		if (!mbIsDead) {
			mbIsDead = pState;
			if( mbIsDead ) {

				if (mAnimationState != null) {
					mAnimationState.SetAnimationState( (int)AnimationState.Die );
				}

				mvCurrPos = transform.position;
				mvCurrEulerAngle = transform.eulerAngles;
				mvCurrEulerAngle.x = 0;

				mAgent.Stop();
				mbIsMove = false;
			}
		}

	}

	public void SetCivilenAlert( bool pState ) {

		if (!mbIsAlert) {
			mbIsMove = pState;

			if (mbIsMove) {
					if (mAnimationState != null) {
						mAnimationState.SetAnimationState ((int)_DefaultEnemiesState);
					}
					if (mAgent != null) {
						mAgent.SetDestination (mtTarget);
					}
			} else {
				mAgent.Resume();
			}
			mbIsAlert = true;

		}
	}

	// Update is called once per frame
	void Update () {

		if (mbIsDead) {
			return;
		}

		if (mbIsMove) {
			mAgent.SetDestination(mtTarget);

			// Arrival needs both the straight-line gap and the remaining path length within 2
			// units, so a nearby point across an obstacle does not count.
			if (Vector3.Distance (mAgent.transform.position, mtTarget) <= 2.0f && mAgent.remainingDistance <= 2.0f) {
				mbIsMove = false;
				mAgent.Stop ();
				mAnimationState.SetAnimationState ((int)AnimationState.Idle);

				mvCurrEulerAngle = transform.eulerAngles;
				mvCurrPos = transform.position;

				_Handler._EventHandler.OnGameOver();
			}
		}

	}

	void SetNextTarget() {

		if (mbIsDead) {
			return;
		}

		// Cycles through _Target's children and wraps to child 0 after the last one; with 3
		// children, index 2 moves to 0.
		miTargetIndex ++;
		if (miTargetIndex >= _Target.childCount) {
			miTargetIndex = 0;
		}
		SetTarget( _Target.GetChild( miTargetIndex ).position );
	}

}
