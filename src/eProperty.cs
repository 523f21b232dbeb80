/// <summary>
/// Names one of three transform properties: position, rotation or scale.
/// </summary>
public enum eProperty
{
	Position,
	Rotation,
	Scale,
}
