/// <summary>
/// Names three player animations: Idele, Reload and shoot.
/// </summary>
public enum ePlayerAni
{
	Idele,
	Reload,
	shoot,
}
