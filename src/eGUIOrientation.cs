/// <summary>
/// Names two screen orientations: Portrait and LandScape.
/// </summary>
public enum eGUIOrientation
{
	Portrait,
	LandScape,
}
