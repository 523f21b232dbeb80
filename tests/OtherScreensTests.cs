/*
 * Checks the ClassicLevelSelection and CardBoardLevelSelection scenes. Both start from the same
 * minimal prefs, and each test checks what was printed, the level loaded and what was saved.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OtherScreensTests
{
	const string Prefs = "int IsInitTutorial = 1\nint CurrentLevel = 1\nint SFX = 1";

	[Fact]
	public void Job27_ClassicIconsPickAMissionAndEnterLoadsItWithAProgressBar()
	{
		// The default selection is mission 1. Mission 31 loads IraqFlats at level 3, after a
		// loading view with a 0.30 bar and no Enter button.
		string[] lShows = Play.Run("ClassicLevelSelection", Prefs, "show", "click 31", "show", "click Enter", "wait 1.04", "show", "wait 0.1", "show").Split("scene: ");
		Assert.Contains("button 50\n", lShows[1]);
		Assert.Contains("text Objective: FIND AND KILL THE ENEMY SOLDIER\n", lShows[1]);
		Assert.Contains("selected: 1\n", lShows[1]);
		Assert.Contains("text Objective: RESCUE MISSION\ntext MissionCount: 31\nselected: 31\n", lShows[2]);
		Assert.Contains("text ObjectiveOnLoad: RESCUE MISSION\n", lShows[3]);
		Assert.Contains("bar ProgressLine: 0.30\n", lShows[3]);
		Assert.DoesNotContain("button Enter", lShows[3]);
		Assert.StartsWith("IraqFlats", lShows[4]);
		Assert.Equal(3, LevelHandler._Instance.GetLevel());
		Assert.Equal(1, PlayerPrefs.GetInt("EnvironmentSelected"));
		Assert.Empty(EngineHost.Errors);

		// After quitting, the saved prefs file is read back into a new run, which shows that the
		// choice of 31 was stored.
		Play.Run("ClassicLevelSelection", Prefs, "click 31", "click Enter", "quit");
		Assert.Contains("selected: 31\n", Play.Run("ClassicLevelSelection", System.IO.File.ReadAllText(PlayerPrefs.Path), "show"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job27_TempRestartReentersTheTutorial()
	{
		// TempRestart clears IsInitTutorial and goes back to InitCommando.
		string lOut = Play.Run("ClassicLevelSelection", Prefs, "click TempRestart", "show");
		Assert.StartsWith("scene: InitCommando", Play.LastShow(lOut));
		Assert.Equal(0, PlayerPrefs.GetInt("IsInitTutorial"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job28_CardBoardHoverZoomsTheMonitorMissionsLoadAndExitQuits()
	{
		// Hovering the monitor shows the level bar and grows the zoom from 1.00 to 1.20 over about
		// a second. Hovering LevelBorder sets it back with a click sound.
		string[] lShows = Play.Run("CardBoardLevelSelection", Prefs, "wait 1", "show", "hover LevelSelectionMonitor", "wait 0.2", "show", "wait 1", "show",
			"hover LevelBorder", "wait 0.5", "show", "click AfganMission4", "wait 1.2", "show").Split("scene: ");
		Assert.Contains("monitor zoom: 1.00\n", lShows[1]);
		Assert.Contains("bar LevelBar: ", lShows[2]);
		Assert.Contains("monitor zoom: 1.20\n", lShows[3]);
		Assert.Contains("monitor zoom: 1.00\n", lShows[4]);
		Assert.Contains("sound: ButtonClick", lShows[4]);
		Assert.StartsWith("BrokenCity", lShows[5]);
		Assert.Equal(4, LevelHandler._Instance.GetLevel());
		Assert.Empty(EngineHost.Errors);

		Assert.EndsWith("sound: ButtonClick\nquit\n", Play.Run("CardBoardLevelSelection", Prefs, "click Exit"));
	}

	[Fact]
	public void Job29_EachNewTouchOnAMultiTouchButtonIsAClick()
	{
		string lShow = Play.LastShow(Play.Run("CardBoardLevelSelection", Prefs, "wait 1", "show"));
		// This reads the screen point that "show" prints for a named button.
		string Point(string pName) { return Regex.Match(lShow, "touch " + pName + ": (.*)\n").Groups[1].Value; }
		// Touch 1 begins on mission 3 while touch 0 is still held on mission 2, and both count as
		// clicks. The later touch decides, so level 3 is loaded.
		string lOut = Play.Run("CardBoardLevelSelection", Prefs, "wait 1", "touch 0 began " + Point("AfganMission2"), "wait 0.1",
			"touch 1 began " + Point("AfganMission3"), "touch 0 ended " + Point("AfganMission2"), "wait 1.5", "show");
		Assert.Equal(2, Regex.Matches(lOut, "sound: ButtonClick").Count);
		Assert.StartsWith("scene: BrokenCity", Play.LastShow(lOut));
		Assert.Equal(3, LevelHandler._Instance.GetLevel());
		Assert.Empty(EngineHost.Errors);
	}
}
