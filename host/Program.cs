// The start: does the engine's part for the game scripts. It registers the scenes in build order,
// builds the one named on the command line (default: build index 0), then reads one command a line
// from standard input until its end or "quit", printing what the game shows and plays.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] pArgs)
	{
		Start(pArgs.Length > 0 ? pArgs[0] : null);
		string lLine;
		while (!EngineHost.Quitting && (lLine = Console.ReadLine()) != null)
		{
			Commands.Run(lLine);
		}
		Application.Quit();
		return 0;
	}

	/// Registers the scenes and builds the one named (null: build index 0), then runs its first frame.
	public static void Start(string pScene)
	{
		Scenes.Register();
		EngineHost.Load(pScene ?? EngineHost.SceneName(0));
		EngineHost.Step();
	}
}
