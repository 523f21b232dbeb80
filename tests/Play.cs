using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts a scene through the start program's own code, on a prefs file of the test's own, types
/// the commands and returns what was printed.
public static class Play
{
	public static string Prefs(params string[] pLines) { return string.Join("\n", pLines); }

	public static string Run(string pScene, string pPrefs, params string[] pCommands)
	{
		EngineHost.Reset();
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
		File.WriteAllText(PlayerPrefs.Path, pPrefs ?? "");
		PlayerPrefs.Reload();
		ExternalInterfaceHandler.Instance.AnswerForTest(false);
		StringWriter lOut = new StringWriter();
		EngineHost.Out = lOut;
		Program.Start(pScene);
		foreach (string c in pCommands) Commands.Run(c);
		return lOut.ToString();
	}

	/// What the last "show" printed.
	public static string LastShow(string pOutput)
	{
		int i = pOutput.LastIndexOf("scene: ");
		return i < 0 ? "" : pOutput.Substring(i);
	}
}
