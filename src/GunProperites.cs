/// <summary>
/// Gun stats by name; the members take the default values zero through five.
/// </summary>
public enum GunProperites
{
	Damage,
	Stablity,
	ZoomCapasity,
	Reload,
	Range,
	ClipSize,
}
