/// <summary>
/// Names one UI property: position, rotation, scale, fill amount, colour or alpha.
/// </summary>
public enum eProperty_UI
{
	Position,
	Rotation,
	Scale,
	FillAmount,
	color,
	Alpha,
}
