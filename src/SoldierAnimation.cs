using UnityEngine;

/// <summary>
/// Plays a soldier's state clips and takes the player's hits. Death, however reached, happens
/// once: the movement scripts stop, and the kill goes to the event handler and to the training.
/// </summary>
public class SoldierAnimation : MonoBehaviour
{
	public GameHandler _Handler;

	/// <summary>
	/// The clip of each state: 0 idle, 1 run, 2 run alert, 3 jump, 4 hide, 5 stand fire,
	/// 6 squat fire, 7 walk, 8 die, then the turns and knock-backs.
	/// </summary>
	public static readonly string[] _StateClips = { "Idle", "Run", "RunAlert", "Jump", "Hide", "StandFire", "SquatFire", "Walk", "Die",
		"TurnRight", "TurnLeftStart", "TurnRightLeftStart", "TurnLeft", "KnockBack", "KnockBackRepeat" };

	const int KnockBack = 13;

	Animation mAnimation;
	int miHealth;
	bool mbIsDead;

	void Awake()
	{
		if (_Handler == null)
		{
			_Handler = GameObject.Find("00 Handler").GetComponent<GameHandler>();
		}
		mAnimation = GetComponent<Animation>();
		// A strength of 0 leaves no health, so the first hit kills.
		miHealth = LevelHandler._Instance.GetEnemyStrength();
		SetAnimationState((int)AnimationState.Idle);
	}

	public void SetAnimationState(int pState)
	{
		// A dead soldier keeps its death clip whatever its scripts still ask for.
		if (mbIsDead)
		{
			return;
		}
		mAnimation.CrossFade(_StateClips[pState]);
		if (pState == (int)AnimationState.Die)
		{
			OnDeath();
		}
	}

	public bool GetIsDead()
	{
		return mbIsDead;
	}

	public void SetOnHitByPlayer(int pDamage)
	{
		miHealth -= pDamage;
		SetAnimationState(miHealth <= 0 ? (int)AnimationState.Die : KnockBack);
	}

	void OnDeath()
	{
		mbIsDead = true;
		// Each movement script on the soldier (patrol, escape, troop fight, sniper, look-at) stops.
		SendMessage("SetDead", true, SendMessageOptions.DontRequireReceiver);

		bool lIsOwn = false;
		foreach (HitId lHit in GetComponentsInChildren<HitId>())
		{
			lIsOwn |= lHit._IsYourSolider;
		}
		_Handler._EventHandler.DeadStatus(lIsOwn);
		if (_Handler._ComandoTraining != null && _Handler._ComandoTraining._IsTutorialOn)
		{
			_Handler._ComandoTraining.SetKill(1);
		}
	}
}//Class..
