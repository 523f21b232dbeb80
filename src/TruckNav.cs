/*
 * Drives a truck agent through the children of _TargetDestination in order, or to
 * _TargetDestination itself when it has no children. Each arrival turns the tyres off and moves on
 * to the next child. Past the last child the agent stops and, if _CheckForGameOver is set, the
 * game ends. SetDead stops the agent and the tyres.
 */
using UnityEngine;

public class TruckNav : MonoBehaviour {
	
	public Transform _TargetDestination;

	[SerializeField]
	bool _CheckForGameOver;
	[SerializeField]
	Rotation[] _Tyres;

	GameHandler _Handler;


	Vector3 mvCurrentPos;

	bool mbIsMove;
	Vector3 mtTarget;
	NavMeshAgent mAgent;

	bool mbIsDead;

	int miTargetIndex;

	void Start () {
		if (mAgent == null) {
			mAgent = GetComponent<NavMeshAgent>();
		}

		mvCurrentPos = transform.position;
		_Handler = transform.root.GetComponent<CityLevelHandler>()._Handler;

		if (_TargetDestination.childCount <= 0) {
			SetTarget ( _TargetDestination.position );

		} else {
			miTargetIndex = 0;
			SetTarget( _TargetDestination.GetChild( miTargetIndex ).position );
		}

		SetStartMove (true);

	}

	public void SetPosition(Vector3 pPos) {
		if (mAgent == null) {
			mAgent = GetComponent<NavMeshAgent>();
		}
		transform.position = pPos;
		mAgent.enabled = true;
	}

	public void SetTarget(Vector3 pPos) {
		mtTarget = pPos;

		mbIsMove = true;
	}

	public void SetDead( bool pState ) {
	
		mbIsDead = pState;

		mAgent.Stop();

		for (int i=0; i<_Tyres.Length; i++) {
			_Tyres[i].SetActive( false );
		}
	}

	public void SetStartMove(bool pState) {
		
		if (mbIsDead) {
			return;
		}
		
		mbIsMove = pState;
		
		if (mbIsMove) {
		
			if (mAgent != null) {
				mAgent.SetDestination (mtTarget);
				
			}
		}
	}
	
	void Update () {
		
		if (mbIsDead) {
			return;
		}
		
		if (mbIsMove) {
			mAgent.SetDestination(mtTarget);
			
			// Arrival needs the truck within 3 units in a straight line and no path left to
			// travel.
			if (Vector3.Distance (mAgent.transform.position, mtTarget) <= 3.0f && mAgent.remainingDistance <= 0.0f) {
				mbIsMove = false;
				mAgent.Resume();

				SetNextTarget();

				for (int i=0; i<_Tyres.Length; i++) {
					_Tyres[i].SetActive( false );
				}
			}
		}
	}

	private void SetNextTarget() {

		if (mbIsDead && _TargetDestination.childCount <= 0 ) {

			if( _CheckForGameOver ) {
				_Handler._EventHandler.OnGameOver();
			}

			mAgent.Stop();

			return;
		}
			
		// With 3 children, arriving at child 2 gives index 3 and ends the route; with no children,
		// the first arrival gives index 1 against a count of 0 and ends it.
		miTargetIndex++;
		if (miTargetIndex >= _TargetDestination.childCount) {
			
			if( _CheckForGameOver ) {
				_Handler._EventHandler.OnGameOver();
			}
			
			mAgent.Stop();
			return;
		}
		
		SetTarget( _TargetDestination.GetChild( miTargetIndex ).position );
	}
}
