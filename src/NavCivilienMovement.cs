/*
 * Moves a civilian with a NavMeshAgent toward the position of _Target once it is alerted, either
 * at Start when _InitStart is set or by a soldier. The first alert switches the agent on, plays
 * animation state 1 and sets the destination. Update keeps steering until the civilian is within 2
 * units and then plays state 0. SetDead plays state 2, stops the agent and ends all further
 * updates.
 */
using UnityEngine;

public class NavCivilienMovement : MonoBehaviour {

	[SerializeField]
	Transform _Target;
	[SerializeField]
	bool _InitStart;

	bool mbIsMove;
	Vector3 mtTarget;
	NavMeshAgent mAgent;
	CivilinAnimation mAnimationState;

	int  miTargetIndex;
	bool mbIsAttack;
	[SerializeField]
	bool mbIsDead;
	bool mbIsAlert;
	
	Transform TargetToAttack;
	float  mfGameOverDelay=3f;

	Vector3  mvCurrEulerAngle = Vector3.zero;
	Vector3  mvCurrPos = Vector3.zero;

	public  string _AnimState;

	// Use this for initialization
	void Awake(){

		mAgent=GetComponent<NavMeshAgent>();	
	}//Awake..

	void Start () {
		mAgent=GetComponent<NavMeshAgent>();	
		mAnimationState=GetComponent<CivilinAnimation>();	
		mvCurrEulerAngle=transform.eulerAngles;
		mvCurrPos=transform.position;

		if (_InitStart) {
			SetTarget (_Target.position);
		}
	
	}//Start..

	public void SetTarget(Vector3 pPos){

		mtTarget=pPos;
		// SetCivilenAlert acts only on its first call, and that call replaces the pPos stored here
		// with _Target's position.
		SetCivilenAlert (true);
	}//SetTarget..


	public void SetDead(bool pState){

		if (!mbIsDead) {
			mbIsDead = pState;
			if (mbIsDead) {
				if (mAnimationState != null) {
					// State 2 plays once, on the change into the dead state; a repeat call does
					// nothing because of the outer check.
					mAnimationState.SetAnimationState (2);
				}//if..

				mvCurrPos = transform.position;
				mvCurrEulerAngle = transform.eulerAngles;
				mvCurrEulerAngle.x = 0;
				mAgent.Stop ();
				mbIsMove = false;
			}//if..
		}//if..
	}//SetIsDead..

	public void SetCivilenAlert(bool pState){

		if (!mbIsAlert) {
				
				if(mAgent!=null){
				mAgent.enabled=true;
				}
			// The destination is taken from _Target, so _Target must be assigned before any alert.
			mtTarget=_Target.position;
			
			mbIsMove=pState;
			if(mbIsMove)
			{
				if (mAnimationState != null) {
					mAnimationState.SetAnimationState (1);
				}//if..

				if(mAgent!=null){
					mAgent.SetDestination(mtTarget);
				}//..
			}//if..
			else
			{
				mAgent.Resume();
			}//else..	

			mbIsAlert=true;
		}//if..
	}//SetCivilenAlert..

	

	
	// Update is called once per frame
	void Update () {

		// A dead civilian is left where it stopped, and Update does no more work.
		if(mbIsDead)
		{
			return;
		}//if..
		if(mbIsMove)
		{
						
			mAgent.SetDestination(mtTarget);
			// Both the straight-line distance and the path distance must be 2 or less; for
			// example, 1.5 in a straight line but 3 along the path keeps it moving.
			if(Vector3.Distance( mAgent.transform.position , mtTarget) <= 2f && mAgent.remainingDistance <= 2f)
			{
				mbIsMove=false;
				mAgent.Resume();
				
				mAnimationState.SetAnimationState(0);
				mvCurrEulerAngle=transform.eulerAngles;
				mvCurrPos=transform.position;

			}//if..
		}//if..

	}//Update..
	
	
	void SetNextTarget()
	{
	}//SetNextTarget..

}//Class..
