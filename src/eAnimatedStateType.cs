/// <summary>
/// Six states: PreEnter, PostEnter and PostExit, once for PT and once for LS.
/// </summary>
public enum eAnimatedStateType
{
	PTPreEnter,
	PTPostEnter,
	PTPostExit,
	LSPreEnter,
	LSPostEnter,
	LSPostExit,
}
