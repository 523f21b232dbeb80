/// <summary>
/// States passed to SoldierAnimation.SetAnimationState; the numbers share its state list.
/// </summary>
public enum AnimationState
{
	Idle = 0,
	Run = 1,
	FireState1 = 5,
	Walking = 7,
	Die = 8,
}
