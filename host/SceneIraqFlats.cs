/*
 * Builds the IraqFlats gameplay scene through the shared Gameplay builder.
 */
using UnityEngine;

public static partial class Scenes
{
	public static void IraqFlats()
	{
		Gameplay("IraqFlats", 29, 22);
	}
}
