/*
 * Drives a soldier with a NavMeshAgent along the child points of _Target, waiting 3 to 5 seconds
 * at each one through an Invoke of SetNextTarget. An alert swaps the route to the children of
 * _TargetHide, spreads the alert to neighbours and civilians, raises speed to 20, and between
 * moves pins the soldier in place facing _TargetToShoot. SetTargetAttack either sends it running
 * at a target or, on a building, makes it aim there, and in both cases game over follows after a
 * delay. A dead soldier has its saved position and rotation reapplied every frame. While the
 * GameHandler reports bullet animation, pathing and facing hold still.
 */
using UnityEngine;

public class NavEnemyMovement : MonoBehaviour {
	
	//Soldier Animation..
	//	0-idle,1-runForward,2-runForward alert,3-near target jump,4-hide,5-stand on balcony,
	//	6-crouch,7-crouch after move,8-turn right start,9-turn right,10-turn left start,
	//	11-turn right left start,12-turn left repeat,13-knock-back repeat,14-knock-back repeat

	
	[SerializeField]
	Transform _Target;
	[SerializeField]
	Transform _TargetHide;

	[SerializeField]
	float _DelayForAttack;
	[SerializeField]
	bool _IsStandOnBuilding;
	[SerializeField]
	Transform _TargetToShoot;
	
	[SerializeField]
	NavEnemyMovement[] _NeighbourAlert;
	[SerializeField]
	NavCivilienMovement[] _CivilienAlert;

	[SerializeField]
	bool mbIsAlertFixedTimeTargetFire;
	[SerializeField]
	float mfIsAlertDeleayTimeTargetFire;
	
	[SerializeField]
	EnemyKillOnTurn[] _EnemyKillOnTurn;
	[SerializeField]
	bool _IsCivilenAlertOnKill;
	
	GameHandler _Handler;
	
	NavCivilienMovement _TargetNavCivilienMovement;

	[SerializeField]
	bool mbIsMove;
	Vector3 mtTarget;
	NavMeshAgent mAgent;
	SoldierAnimation mAnimationState;
	
	[SerializeField]
	int miTargetIndex;
	bool mbIsAttack;
	[SerializeField]
	bool mbIsDead;
	bool mbIsAlert;
	
	Transform TargetToAttack;
	/// <summary>
	/// Used as the animation state whenever an alerted soldier stands still; a NavTargetAnimation
	/// on the next waypoint can replace it.
	/// </summary>
	EnemiesState  meEnemiesStateOnAlert=EnemiesState.SquatFire;

	Transform mEnemytrans;
	
	float  mfGameOverDelay=3f;
	[SerializeField]
	Vector3  mvCurrPos = Vector3.zero;
	Vector3  mvCurrEulerAngle = Vector3.zero;

	public AnimationCallBack _AnimationCallBack;

	bool _IsSingleShoot;

	public void SetIsSingleShot(bool pState){
		_IsSingleShoot=pState;
	}//SetIsSingleShot..



	public NavCivilienMovement  GetTargetCivilenMove(){
		return _TargetNavCivilienMovement;
	}//GetTargetCivilenMove..

	void Awake(){

		mAgent=GetComponent<NavMeshAgent>();	

		// Requires a scene object named "00 Handler" that carries a GameHandler.
		_Handler= GameObject.Find("00 Handler").GetComponent<GameHandler>();

		if (_TargetToShoot != null) {
			_TargetNavCivilienMovement=_TargetToShoot.GetComponent<NavCivilienMovement>();
				}//if..
		_AnimationCallBack=GetComponent<AnimationCallBack>();

	}//Awake..
	
	void Start () {
		mEnemytrans = transform;
		mAgent=GetComponent<NavMeshAgent>();	

		mAnimationState=GetComponent<SoldierAnimation>();	
		
		
		if(_TargetToShoot==null)
		{
			// With no shoot target set, it falls back to the _BasePlayer of a CityLevelHandler on
			// the root object, if one exists.
			if(transform.root.GetComponent<CityLevelHandler>()){
		_TargetToShoot=transform.root.GetComponent<CityLevelHandler>()._BasePlayer;
			}//If not null..
		}
		
		
		{
			// Starts at child miTargetIndex, which is serialized, so a route can begin partway
			// along; a _Target with no children leaves the soldier idle.
			if(_Target.childCount>0)
			{
				SetTarget(_Target.GetChild(miTargetIndex).position);
			}//if..
		}
		
	}//Start..

	void OnEnable(){	
		if (mEnemytrans == null) {
			mEnemytrans = transform;
		}//if null..

	}//OnEnable..

	
	public void SetTarget(Vector3 pPos){
		
		mtTarget=pPos;
		SetStartMove(true);

		// SetStartMove has already picked the animation; during bullet animation in level 3 the
		// repeat below is skipped.
		if (_Handler._isBulletAnimating&&LevelHandler._Instance.GetLevel()==3) {
			return;		
		}

		if (mbIsAlert && mAnimationState!=null) {
			mAnimationState.SetAnimationState(2);		
						} else if (mAnimationState != null) {
								mAnimationState.SetAnimationState (1);
						}//else..

				}//SetTarget..
	
	
	public void SetSoliderAlert(){

		// Only soldiers with a hide route spread the alert: neighbours are alerted first, then
		// this soldier.
		if (_TargetHide != null) {
			
			for (int  i=0; i<_NeighbourAlert.Length; i++) {
				_NeighbourAlert[i].SetSoliderAlertNeighbourAlert();
			}//for..
			
			SetSoliderAlertNeighbourAlert ();

		}//if..
	}//SetSoliderAlert..

	public void SetSoliderAlertNeighbourAlert(){

		// With single-shot mode on, alerting any living soldier ends the level; this runs before
		// the once-only guard below, so it fires on every call.
		if(!mbIsDead && _IsSingleShoot)
		{
			Debug.Log("_IsSingleShoot_"+_IsSingleShoot);
			mAnimationState._Handler._CityLevelHandler._CurrentLevelImplementation.SetGameOver();
		}//If _IsSingleShoot..


		if (!mbIsDead && _TargetHide != null && !mbIsAlert) {
			enabled=true;
			// The route switches to the hide points, but miTargetIndex keeps its value;
			// SetNextTarget wraps it against the new child count.
			_Target = _TargetHide;

			if(mAgent!=null){
			mAgent.speed=20f;
			mAgent.Resume();
			}


			mbIsAlert=true;
			mvCurrEulerAngle=mEnemytrans.eulerAngles;
			mvCurrPos=mEnemytrans.position;
			// The soldier stays where it is until SetNextTarget fires, after either the fixed
			// delay or a random 2 to 3 seconds.
			mbIsMove=false;
			
			if (mAnimationState != null) {
				mAnimationState.SetAnimationState(4);		
			}//if..
			
			for (int i=0; i<_CivilienAlert.Length; i++) {

				if(_CivilienAlert[i]!=null){
					_CivilienAlert[i].SetCivilenAlert(true);
				}//if..

			}//for _CivilienAlert..
			
			if(mbIsAlertFixedTimeTargetFire)
			{
				Invoke("SetNextTarget",mfIsAlertDeleayTimeTargetFire);
			}//if mbIsAlertFixedTimeTargetFire..
			else
			{
				Invoke("SetNextTarget",Random.Range(2f,3f));
			}//else...
			
		}//if _TargetHide..
	}//SetSoliderAlertNeighbourAlert..
	
	
	public void SetDead(bool pState){
		
		mbIsDead=pState;
		
		// Civilians are alerted on any call when the flag is set, before pState is checked.
		if(_IsCivilenAlertOnKill)
		{
			for (int i=0; i<_CivilienAlert.Length; i++) {
				
				if(_CivilienAlert[i]!=null){
					_CivilienAlert[i].SetCivilenAlert(true);
				}//if..
			}//for _CivilienAlert..
		}//if _IsCivilenAlertOnKill..
		
		if(mbIsDead)
		{
			for (int i=0; i<_EnemyKillOnTurn.Length; i++) {
				if(_EnemyKillOnTurn[i]!=null)
				{
					// Each linked EnemyKillOnTurn is told about the death, and null slots are
					// skipped.
					_EnemyKillOnTurn[i].DeadSate(true);
				}//If not null..
			}//for
			mvCurrPos=transform.position;
			mvCurrEulerAngle=transform.eulerAngles;
			// Zeroing the x tilt keeps the pinned body upright while Update reapplies the pose
			// every frame.
			mvCurrEulerAngle.x=0;
			mAgent.Stop();
			mbIsMove=false;
		}//if..
	}//SetIsDead..
	
	public void SetStartMove(bool pState)
	{
		mbIsMove=pState;
		if(mbIsMove)
		{
			if (mAnimationState != null) {

				if(mbIsAlert)
				{
					mAnimationState.SetAnimationState(2);		
				}//if mbIsAlert..
				else
				{
					mAnimationState.SetAnimationState(1);
				}//else..
			}//if..
			if(mAgent!=null){
				mAgent.SetDestination(mtTarget);
			}//..
		}//if..
		else
		{
			// Needs an agent on this object; unlike the branch above, this one does not check for
			// null.
			mAgent.Resume();
		}//else..
		
	}//SetStartMove..

	// Update is called once per frame
	void Update () {
		
		if(mbIsDead)
		{
			mEnemytrans.position=mvCurrPos;
						
			mEnemytrans.eulerAngles=mvCurrEulerAngle;

			return;
		}//if..


		if(mbIsMove)
		{

			
			// While the bullet animation plays, the destination is the soldier's own position, so
			// it stops in place.
			if (mAnimationState._Handler._isBulletAnimating) {
				mAgent.SetDestination (mEnemytrans.position);		
						} else {
				mAgent.SetDestination (mtTarget);
						}
						if (Vector3.Distance (mAgent.transform.position, mtTarget) <= 2f && mAgent.remainingDistance <= 2f) {
								mbIsMove = false;
								mAgent.Resume ();
			
								// Alerted soldiers take the waypoint's alert state when they
								// arrive, and the rest return to idle state 0.
								if (mbIsAlert) {
										mAnimationState.SetAnimationState ((int)meEnemiesStateOnAlert);
								} else {
										mAnimationState.SetAnimationState (0);
								}//else..
				
								mvCurrEulerAngle = mEnemytrans.eulerAngles;
								mvCurrPos = mEnemytrans.position;
								// Each arrival schedules the next waypoint 3 to 5 seconds later,
								// which keeps the patrol loop running.
								Invoke ("SetNextTarget", Random.Range (3f, 5f));
						}//if..

				}else if (mbIsAlert) {

			if(!_Handler._isBulletAnimating){
						mEnemytrans.position = mvCurrPos;
			mEnemytrans.LookAt (_TargetToShoot);
			}
			} else {
						mEnemytrans.eulerAngles = mvCurrEulerAngle;
						mEnemytrans.position = mvCurrPos;
				
				}//else..

		// Runs every frame for a living soldier, so an attack chase continues even while the
		// waypoint logic above runs.
		OnTargetSoldier ();
	}//Update..


	
	void SetNextTarget()
	{
		
		if(mbIsDead)
		{
			return;
		}//if..
		
		miTargetIndex++;
		// Wraps the index to the start of the route, for example with 3 children: 2 goes to 3,
		// which becomes 0.
		if(miTargetIndex>=_Target.childCount)
		{
			miTargetIndex=0;
		}//if..
		
		// Without a NavTargetAnimation on that child, the previous alert state is kept.
		if(mbIsAlert && _Target.GetChild(miTargetIndex).GetComponent<NavTargetAnimation>())
		{
			meEnemiesStateOnAlert=_Target.GetChild(miTargetIndex).GetComponent<NavTargetAnimation>().GetState();
		}
		SetTarget(_Target.GetChild(miTargetIndex).position);
	}//SetNextTarget..
	
	
	public void SetTargetAttack(Transform pTrans){

		Debug.Log("SetTargetAttack__"+pTrans.position);
		SetStartMove(false);

		if(mbIsAlert)
		{
			mAnimationState.SetAnimationState((int)meEnemiesStateOnAlert);		
		}//if	mbIsAlert..
		else
		{
			mAnimationState.SetAnimationState(0);
		}//else..
		
		TargetToAttack=pTrans;
		
		// A soldier on a building does not move; it faces the target, plays state 5, and game over
		// follows after mfGameOverDelay, which is 3 seconds.
		if(_IsStandOnBuilding)
		{
			mAgent.Resume();
			mEnemytrans.LookAt (pTrans);
			mAnimationState.SetAnimationState(5);
			Invoke("SetGameOver",mfGameOverDelay);			
		}//if..
		else
		{
			// A ground soldier waits _DelayForAttack seconds and then starts the chase in
			// ActiveTarget.
			Invoke("ActiveTarget",_DelayForAttack);
		}
		
	}//SetTargetAttack..
	
	void  SetGameOver(){
		
		mAnimationState._Handler._EventHandler.OnGameOver();
	}//SetGameOver..
	
	void ActiveTarget()
	{
		
		if(mbIsDead)
		{
			return;
		}//if..
		
		mAnimationState.SetAnimationState(3);		

		//Move fast..
		mAgent.speed=mAgent.speed*2f;
		
		if(TargetToAttack!=null)
		{
			mbIsAttack=true;
		}//if..

		// Game over follows 3 seconds later whether or not the chase has reached its target.
		Invoke("SetGameOver",mfGameOverDelay);
	}//ActiveTarget..
	
	void OnTargetSoldier()
	{
		
		if(mbIsDead)
		{
			return;
		}//if..
		
		// mbIsAttack is set only when TargetToAttack was non-null, and building soldiers never
		// chase.
		if(mbIsAttack && !_IsStandOnBuilding)
		{
			{
				mAgent.SetDestination(TargetToAttack.position);
				// The chase ends within 7 units in a straight line and 6 along the path, and then
				// switches to state 5.
				if(Vector3.Distance( mAgent.transform.position , TargetToAttack.position) <= 7f && mAgent.remainingDistance <= 6f)
				{
					mbIsAttack=false;
					mAgent.Resume();
					
					mAnimationState.SetAnimationState(5);		
				}//if..
			}
		}//if..
		
	}//OnTargetSoldier..
	
	
}//Class..
