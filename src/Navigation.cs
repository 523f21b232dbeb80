using System.Collections;
using UnityEngine;

/// <summary>
/// Drives one squad member's agent toward a target set by NavigationHandler. On arrival, ordinary
/// members switch to animation state 4. The captain takes state 10 and starts MoveUp, which hands
/// control back to the handler so it can move the rest of the team and later send the captain on.
/// </summary>
public class Navigation : MonoBehaviour {

	[SerializeField]
	bool _IsCaptin;

	public int _TeamId;
	public int _DestinationId;

	bool mbIsMove;
	Vector3 mtTarget;
	NavMeshAgent mAgent;
	SoldierAnimation mAnimationState;

	bool mbIsDead;

	// Use this for initialization
	void Start () {
		if (mAgent == null) {
			mAgent = GetComponent<NavMeshAgent>();
		}
		mAnimationState = GetComponent<SoldierAnimation>();
	}

	public void SetPosition(Vector3 pPos) {
		// The agent is fetched here as well, because the handler may call this method before Start
		// has run.
		if (mAgent == null) {
			mAgent = GetComponent<NavMeshAgent>();
		}
		transform.position = pPos;
		mAgent.enabled = true;
	}

	public void SetTarget(Vector3 pPos) {
		
		mtTarget = pPos;
	}

	public void SetDead( bool pState ) {
		mbIsDead = pState;
	}

	public void SetStartMove(bool pState) {

		if (mbIsDead) {
			return;
		}

		mbIsMove = pState;
		
		if (mbIsMove) {
			if( mAnimationState != null ) {
				mAnimationState.SetAnimationState( (int)AnimationState.Run );
			}
			if (mAgent != null) {
				mAgent.SetDestination (mtTarget);
				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (mbIsDead) {
			return;
		}
		
		if (mbIsMove) {
			mAgent.SetDestination(mtTarget);
			
			// Arrival needs the agent within 3 units in a straight line and no path left to
			// travel.
			if (Vector3.Distance (mAgent.transform.position, mtTarget) <= 3.0f && mAgent.remainingDistance <= 0.0f) {
				mbIsMove = false;
				mAgent.Resume();

				if( _IsCaptin ) {
					mAnimationState.SetAnimationState( 10 );
					StartCoroutine( MoveUp( FindObjectOfType<NavigationHandler>() ) );
				} else {
					mAnimationState.SetAnimationState( 4 );
				}
			}
		}
	}

	// The members move up to the captain's destination; after its delay he heads for the next.
	IEnumerator MoveUp( NavigationHandler pHandler ) {
		// Once _DestinationId + 1 is past the handler's destination list, the captain's call is
		// ignored and the advance stops.
		pHandler.SetToDestination( _TeamId, _DestinationId );
		yield return new WaitForSeconds( pHandler.GetDelay( _TeamId, _DestinationId ) );
		pHandler.SetDestinationToCaptan( _TeamId, _DestinationId + 1 );
	}
}
