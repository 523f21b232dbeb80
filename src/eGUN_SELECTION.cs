/// <summary>
/// The values are what PlayerPrefs "GunSelected" holds.
/// </summary>
public enum eGUN_SELECTION
{
	Gun1 = 1,
	Gun2 = 2,
}
