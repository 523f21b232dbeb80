// The scenes in build order, each built from the project's components as Unity's scene files would
// hold them: just the objects the code looks up or binds, named as the code names them.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.Register("LevelSelection", LevelSelection);
		EngineHost.Register("InitCommando", InitCommando);
		EngineHost.Register("BrokenCity", BrokenCity);
		EngineHost.Register("IraqFlats", IraqFlats);
		EngineHost.Register("ClassicLevelSelection", ClassicLevelSelection);
		EngineHost.Register("CardBoardLevelSelection", CardBoardLevelSelection);
		EngineHost.Register("Training", Training);
	}
}
