/*
 * Builds the BrokenCity scene through the shared Gameplay builder, passing 1 and 28.
 */
using UnityEngine;

public static partial class Scenes
{
	public static void BrokenCity()
	{
		Gameplay("BrokenCity", 1, 28);
	}
}
