/*
 * Patrols an agent around a loop of waypoints, walking and pausing 3 to 5 seconds at each stop,
 * until SetTargetSniper switches it to alert. Once alert, it runs at doubled speed, takes each
 * waypoint's NavTargetAnimation state on arrival and keeps facing the sniper, which is read from
 * the parent's InFiltrateHandler. SetLevelParent supplies the waypoints and activates the object.
 */
using UnityEngine;

public class NavTargetSniperShoot : MonoBehaviour {

	[SerializeField]
	Transform[] _Target;

	bool mbIsMove;
	Vector3 mtTarget;
	NavMeshAgent mAgent;
	SoldierAnimation mAnimationState;

	int miTargetIndex;
	bool mbIsAttack;

	bool mbIsDead;

	Transform TargetToAttack;

	bool mbIsAlert;

	float mfGameOverDelay = 3.0f;

	InFiltrateHandler _InFiltrateHandler;
	Transform _Sniper;

	[SerializeField]
	float _DelayForAttack;

	[SerializeField]
	bool _IsStandOnBuilding;

	bool mbActiveLookAtSniper;

	void Awake () {
		mAgent = GetComponent<NavMeshAgent>();
		mAnimationState = GetComponent<SoldierAnimation>();
		// The parent must carry an InFiltrateHandler, because _Sniper is read from it here.
		_InFiltrateHandler = transform.parent.GetComponent<InFiltrateHandler>();
		_Sniper = _InFiltrateHandler._Sniper;


	}

	public void SetLevelParent( Transform[] pTrans ) {

		gameObject.SetActive (true);

		_Target = pTrans;
		// The destination is only stored at this point; the agent is then moved onto the first
		// waypoint and enabled, and Update sends the destination to it on the next frame.
		SetTarget (_Target [miTargetIndex].position);
		transform.position = _Target[ 0 ].position;

		mAgent.enabled = true;
	}

	public void SetTarget(Vector3 pPos) {

		mtTarget = pPos;
		SetStartMove ( true );
	}

	public void SetDead( bool pState ) {

		mbIsDead = pState;
		if (mbIsDead) {
			mAgent.Stop();
		}
	}

	public void SetStartMove(bool pState) {

		mbIsMove = pState;

		if (mbIsMove) {
			if( mAnimationState != null ) {

				if( mbIsAlert ) {
					mAnimationState.SetAnimationState( (int)AnimationState.Run );
					mbActiveLookAtSniper = false;
				} else {
					mAnimationState.SetAnimationState( (int)AnimationState.Walking );
				}
			}
		} else {
			mAgent.Resume();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (mbIsDead) {
			return;
		}
		
		if (mbIsMove) {
			mAgent.SetDestination(mtTarget);
			
			if (Vector3.Distance (mAgent.transform.position, mtTarget) <= 5.0f && mAgent.remainingDistance <= 2.0f) {
				mbIsMove = false;
				mAgent.Resume();

				if( mbIsAlert ) {

					// While alert, every waypoint reached needs a NavTargetAnimation component.
					mAnimationState.SetAnimationState( (int)_Target[ miTargetIndex ].GetComponent<NavTargetAnimation>().GetState() );
					mbActiveLookAtSniper = true;
					
				} else {
					mAnimationState.SetAnimationState( 4 );
				}
				Invoke ("SetNextTarget", Random.Range(3.0f, 5.0f) );
			}
		}

		if (mbActiveLookAtSniper) {
			transform.LookAt( _Sniper );
		}
	}

	public void SetTargetSniper() {
		mbIsAlert = true;
		// Each call doubles the speed again, so 3.5 becomes 7 and then 14.
		mAgent.speed *= 2;
		// Cancelling the pending pause lets the agent leave its current stop at once.
		CancelInvoke ("SetNextTarget");
		SetNextTarget ();
	}

	void SetNextTarget() {

		if (mbIsDead) {
			return;
		}

		miTargetIndex ++;
		if (miTargetIndex >= _Target.Length) {
			miTargetIndex = 0;
		}
		SetTarget( _Target[ miTargetIndex ].position );
	}

	void SetGameOver() {
		mAnimationState._Handler._EventHandler.OnGameOver();
	}
}
