/// <summary>
/// States an enemy takes on arrival, passed to SoldierAnimation.SetAnimationState.
/// </summary>
public enum EnemiesState
{
	Run = 1,
	SquatFire = 6,
}
