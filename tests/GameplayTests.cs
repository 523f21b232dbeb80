/*
 * Drives whole scenes as a player would. Play.Run loads a scene with saved prefs text and a list
 * of text commands, and Run sends more commands to the scene that is running. Commands print what
 * happens, such as sounds played, and each "show" prints a text dump of the screen, aim, targets
 * and controls that the tests search. Outputs are cut at "scene: " so each part holds one dump, in
 * the order the shows ran. Mission opens a mission and Aim turns the view onto a target by reading
 * the dump and dragging. Every test then asserts that EngineHost.Errors is empty.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// These are the base prefs for every start below, one "int Name = value" per line. Each line
	/// ends in a newline so more lines can be appended, and Energy starts at 5.
	/// </summary>
	const string Saved = "int InitGame = 1\nint IsInitTutorial = 1\nint TutorialSegements = 3\nint IsTrainingOn = 1\nint GunSelected = 1\nint Energy = 5\nint Music = 0\nint SFX = 1\n";

	/// Mission pMission picked on the map and entered (mission 1: BrokenCity started directly), then Play.
	internal static string Mission(int pMission, string pPrefs = "", params string[] pCommands)
	{
		// Mission 1 starts in BrokenCity with only Play to click. Any other mission is clicked by
		// its number on the LevelSelection map, entered, and played after a second. The matching
		// LevelN pref is appended to Saved, so Mission(5) adds "int Level5 = 1".
		string[] lStart = pMission == 1 ? new[] { "click Play", "wait 0.5" } : new[] { "click " + pMission, "click Enter", "wait 1", "click Play", "wait 0.5" };
		return Play.Run(pMission == 1 ? "BrokenCity" : "LevelSelection", Saved + "int Level" + pMission + " = 1\n" + pPrefs, lStart.Concat(pCommands).ToArray());
	}

	/// More commands on the running scene; what they printed.
	internal static string Run(params string[] pCommands)
	{
		// A fresh writer replaces the host's output, so only what these commands print is
		// returned.
		StringWriter lOut = new StringWriter();
		EngineHost.Out = lOut;
		foreach (string c in pCommands) Commands.Run(c);
		return lOut.ToString();
	}

	/// <summary>
	/// Runs show and keeps only the last dump it printed.
	/// </summary>
	internal static string Show() { return Play.LastShow(Run("show")); }

	/// The text after ": " on the shown line starting with pStart.
	internal static string Line(string pShow, string pStart)
	{
		// First throws if no line starts with pStart. For "aim: FOV 7.0, yaw 0.00, pitch 10.00,
		// scope" and pStart "aim: ", the text after the first ": " is "FOV 7.0, yaw 0.00, pitch
		// 10.00, scope".
		string l = pShow.Split('\n').First(s => s.StartsWith(pStart));
		return l.Substring(l.IndexOf(": ") + 2);
	}

	/// <summary>
	/// Uses the invariant culture, so "7.0" reads as seven whatever the machine's locale; blanks
	/// around the text are trimmed first.
	/// </summary>
	static float N(string pText) { return float.Parse(pText.Trim(), CultureInfo.InvariantCulture); }

	/// Drags the view with finger 0 until the scope centre is on the target's body (or head), as a
	/// person reading "show" would: the view turns 0.02 degrees a pixel, 0.003 in the scope.
	internal static void Aim(string pTarget, bool pHead = false)
	{
		// Runs two passes, and the second reads the dump again after the first drag and corrects
		// what is left.
		for (int i = 0; i < 2; i++)
		{
			string s = Show();
			string[] lAim = Line(s, "aim: ").Split(',');
			string[] t = Line(s, "target " + pTarget).Split(' ');
			// lAim[0] is "FOV 7.0", so Substring(4) is the field of view in degrees, and FOV * PI
			// / 360 is half of it in radians. Scope dumps use the finer rate per pixel.
			double lTan = Math.Tan(N(lAim[0].Substring(4)) * Math.PI / 360), lPerPixel = s.Contains(", scope") ? 0.003 : 0.02;
			// Body uses target fields 0 and 1 and head uses fields 3 and 4. For example, with FOV
			// 40, no scope and a target at x 0.6: tan 20° ≈ 0.364, atan(0.1 * 2 * 0.364 *
			// 1280/720) ≈ 7.37 degrees, and 7.37 / 0.02 ≈ 368 pixels, so the finger goes from 640
			// to 1008.
			double dx = Math.Atan((N(t[pHead ? 3 : 0]) - 0.5) * 2 * lTan * 1280 / 720) * 180 / Math.PI / lPerPixel;
			double dy = Math.Atan((N(t[pHead ? 4 : 1]) - 0.5) * 2 * lTan) * 180 / Math.PI / lPerPixel;
			string lTo = ((int)(640 + dx)) + " " + ((int)(360 + dy));
			// Drags from the screen centre to that point and holds it for a second before lifting
			// the finger.
			Run("touch 0 began 640 360", "touch 0 moved " + lTo, "wait 1", "touch 0 ended " + lTo);
		}
	}

	[Fact]
	public void Job14_PlayStartsTheLevelAndOpensTheGameplayScreen()
	{
		string lOut = Play.Run("BrokenCity", Saved, "show", "click Play", "wait 0.5", "show");
		// Everything before the last "scene: " is the menu's dump, and LastShow gives the gameplay
		// one.
		string lMenu = lOut.Substring(0, lOut.LastIndexOf("scene: ")), lPlay = Play.LastShow(lOut);
		Assert.Contains("screen: GUIMenuCanvas", lMenu);
		Assert.Contains("button Play", lMenu);
		Assert.DoesNotContain("target ", lMenu);
		Assert.Contains("screen: GUIGamePlayCanvas", lPlay);
		Assert.Contains("target Enemy1: ", lPlay);
		Assert.Contains("target Friend1 (own): ", lPlay);
		Assert.Contains("text TotalEnemies: /1", lPlay);
		Assert.Contains("control Slider: 76 210", lPlay);
		Assert.Contains("control LeftArrow: 60 130", lPlay);
		Assert.Contains("sound: Sniper radio commands-Find the guy and take him out", lOut);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job15_AimByTouchWithinTheLimitsAndZoomWithTheSlider()
	{
		// Touch 1 on the slider at x 1204 moves up to y 360 and zooms into the scope, then touch 0
		// pans. After the slider is moved back, a far drag to (3640, -2640) hits the limits and a
		// 100 pixel drag left follows. Finally touch 1 is cancelled and touch 2 works the slider
		// instead.
		string lOut = Mission(1, "int Controls = 1", "touch 1 began 1204 210", "touch 1 moved 1204 360", "wait 0.5", "show",
			"touch 0 began 640 360", "touch 0 moved 600 360", "wait 0.5", "show", "touch 0 ended 600 360", "touch 1 moved 1204 60", "touch 1 ended 1204 60",
			"wait 0.5", "touch 0 began 640 360", "touch 0 moved 3640 -2640", "wait 1.5", "touch 0 ended 3640 -2640", "show",
			"touch 0 began 640 360", "touch 0 moved 540 360", "wait 1", "touch 0 ended 540 360", "show",
			"touch 1 began 1204 210", "touch 1 canceled 1204 210", "touch 2 began 1204 210", "touch 2 moved 1204 360", "wait 0.5", "show");
		string[] s = lOut.Split("scene: ").Skip(1).ToArray();
		Assert.Contains("aim: FOV 7.0, yaw 0.00, pitch 10.00, scope\n", s[0]);
		Assert.Contains("control Slider: 1204 360", s[0]);
		Assert.Contains("control LeftArrow: 910 130", s[0]);
		// A 40 pixel drag inside the scope moves the yaw only slightly, to -0.11.
		Assert.Contains("aim: FOV 7.0, yaw -0.11, pitch 10.00, scope\n", s[1]);
		// The far drag stops at 50 degrees of yaw and pitch at FOV 40, and the 100 pixel drag at
		// 0.02 degrees a pixel then gives 50 - 2 = 48.
		Assert.Contains("aim: FOV 40.0, yaw 50.00, pitch 50.00\n", s[2]);
		Assert.Contains("aim: FOV 40.0, yaw 48.0", s[3]);
		// After touch 1 is cancelled, a new finger can still zoom with the slider.
		Assert.Contains("aim: FOV 7.0, ", s[4]);
		Assert.Contains("sound: zoomLens", lOut);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job16_ShootWithAmmoBoltRecoilGunshotHitMarkerAndAMissAlerts()
	{
		string lOut = Mission(1, "", "click Shoot", "show", "wait 0.6", "key Space", "wait 0.1", "show", "wait 2", "show");
		string[] s = lOut.Split("scene: ").Skip(1).ToArray();
		Assert.Contains("text BulletCount: 1\n", s[0]);
		// One shot leaves one of the two bullets and kicks the pitch from 10.00 down to 9.50.
		Assert.Contains("pitch 9.50\n", s[0]);
		Assert.Contains("hit marker", s[0]);
		Assert.Matches("target Enemy1: .* Hide( facing you)?\n", s[0]);
		// Space fires the second shot and empties the clip. After the reload the count is back to
		// 2, and the gunshot sound has played exactly twice.
		Assert.Contains("text BulletCount: 0\n", s[1]);
		Assert.Contains("sound: GunReload", lOut);
		Assert.Contains("text BulletCount: 2\n", s[2]);
		Assert.Equal(2, lOut.Split("sound: SniperGunshot1").Length - 1);
		Assert.Contains("sound: you have been spotted.", lOut);
		// With GunSelected 2 and the AmmoGun2 button clicked, the count shows 4.
		Assert.Contains("text BulletCount: 4\n", Play.LastShow(Mission(1, "int GunSelected = 2", "click AmmoGun2", "show")));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job17_KillsAndHeadShotsCountedTheLastInBulletTimeThenSuccess()
	{
		Mission(2);
		Aim("Enemy1", true);
		// A head shot on the first of three enemies counts one kill and at least one head shot.
		string lOut = Run("click Shoot", "wait 0.6", "show", "wait 4");
		Assert.Contains("text EnemiesKilled: 1\n", Play.LastShow(lOut));
		Assert.Matches("kills: 1/3, head shots: [1-9]", lOut);
		Assert.Contains("sound: Sniper radio commands-Good kill", lOut);
		// After a one pixel drag, the next shot adds no kill and the head shot count stays at 1.
		lOut = Run("touch 0 began 640 360", "touch 0 moved 641 360", "wait 1", "touch 0 ended 641 360", "click Shoot", "wait 2", "show");
		Assert.Contains("kills: 1/3, head shots: 1\n", lOut);
		Aim("Enemy2");
		// Killing the second enemy brings no bullet time.
		Assert.DoesNotContain("bullet time", Run("click Shoot", "show", "wait 2"));
		Aim("Enemy3");
		// The last kill brings bullet time, seen as FOV 50. The gameplay screen is still up 2.6
		// seconds later, and game over shows by 4.1.
		lOut = Run("click Shoot", "show", "wait 1.1", "show", "wait 1.5", "show", "wait 1.5", "show");
		string[] s = lOut.Split("scene: ").Skip(1).ToArray();
		Assert.Contains("aim: FOV 50.0", s[0]);
		Assert.Contains("bullet time", s[0]);
		Assert.Contains("kills: 3/3", s[1]);
		Assert.DoesNotContain("target Enemy", s[1]);
		Assert.Contains("screen: GUIGamePlayCanvas", s[2]);
		Assert.Contains("screen: GUIGameOverCanvas", s[3]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job18_KillingAnOwnSoldierFailsTheMission()
	{
		Mission(1);
		Aim("Friend1");
		string lOut = Run("click Shoot", "wait 2", "show");
		Assert.Contains("screen: GUIGameOverCanvas", Play.LastShow(lOut));
		Assert.Contains("sound: Friendly killed", lOut);
		Assert.False(GameObject.Find("00 Handler").GetComponent<EventHandler>().mbIsCurrentLevelSuccess);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job19_TimedMissionCountsDownAndFailsAtZero()
	{
		string lOut = Mission(5, "", "show", "wait 10", "show", "wait 21", "show");
		string[] s = lOut.Split("scene: ").Skip(1).ToArray();
		// Mission 5 counts down from 0:30, shows 0:20 ten seconds later and has failed by 31
		// seconds.
		Assert.Contains("text TimeCount: 0:30\n", s[0]);
		Assert.Contains("text TimeCount: 0:20\n", s[1]);
		Assert.Contains("screen: GUIGameOverCanvas", s[2]);
		Assert.Contains("sound: sniper vo -mission failed", lOut);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job21_SpotterHighlightsTheEnemiesForAWhile()
	{
		// The spotter's highlight is gone within five seconds.
		string[] s = Mission(1, "", "click Spooter", "show", "wait 5", "show").Split("scene: ").Skip(1).ToArray();
		Assert.Contains("spotter: enemies highlighted", s[0]);
		Assert.DoesNotContain("spotter", s[1]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job22_BriefingAfterRetryOrNextFreezesUntilOkOrBack()
	{
		Mission(1);
		Aim("Friend1");
		// Killing the own soldier and then clicking Retry shows the mission 1 briefing, with time
		// frozen at timeScale 0 until OK is clicked.
		string lOut = Run("click Shoot", "wait 2", "click Retry", "wait 0.5", "show");
		Assert.Contains("text MissionNo: MISSION 1\ntext Objective: FIND AND KILL THE ENEMY SOLDIER\nbutton OK\n", lOut);
		Assert.Contains("target Friend1 (own)", lOut);
		Assert.Equal(0, Time.timeScale);
		lOut = Run("click OK", "show");
		Assert.DoesNotContain("MISSION", lOut);
		Assert.Equal(1, Time.timeScale);
		Aim("Enemy1");
		// A successful kill and then Next shows mission 2's briefing. Escape closes it with the
		// kill counter at 0/3, and by then Energy has fallen from 5 to 3.
		lOut = Run("click Shoot", "wait 4.5", "click Next", "wait 0.5", "show", "key Escape", "show");
		Assert.Contains("text MissionNo: MISSION 2\ntext Objective: CLEAR THE AREA\n", lOut);
		Assert.DoesNotContain("MISSION", Play.LastShow(lOut));
		Assert.Contains("kills: 0/3", Play.LastShow(lOut));
		Assert.Equal(3, PlayerPrefs.GetInt("Energy"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Rules_ASoldierDiesOnceWhateverKillsHimAndHasTheLevelsStrength()
	{
		Play.Run("LevelSelection", Saved + "int Level2 = 1", "click 2", "click Enter", "wait 1");
		// Strength is set after entering the mission but before Play. With 150, one body shot
		// leaves Enemy2 standing and a second shot kills it.
		LevelHandler._Instance.SetEnemyStrength(150);
		Run("click Play", "wait 0.5");
		Aim("Enemy2");
		string lOut = Run("click Shoot", "wait 0.6", "show", "wait 4");
		Assert.Contains("target Enemy2: ", lOut);
		Assert.Contains("kills: 0/3", lOut);
		Aim("Enemy2");
		Assert.Contains("kills: 1/3", Run("click Shoot", "wait 0.6", "show"));
		SoldierAnimation lEnemy = GameObject.Find("Enemy1").GetComponent<SoldierAnimation>();
		// State 8 twice and then a 100 hit on the same soldier still add only one kill, taking the
		// count from 1 to 2, and they leave its NavMeshAgent stopped.
		lEnemy.SetAnimationState(8);
		lEnemy.SetAnimationState(8);
		lEnemy.SetOnHitByPlayer(100);
		lOut = Run("wait 3", "show");
		Assert.Contains("kills: 2/3", lOut);
		Assert.DoesNotContain("target Enemy1", lOut);
		Assert.True(lEnemy.GetComponent<NavMeshAgent>().isStopped);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Rules_NextLevelRebuildsInTheSceneAndAfterMission28GoesOnToIraqFlats()
	{
		Play.Run("BrokenCity", Saved);
		// With level 3 set before Play, NextLevel rebuilds level 4 in the same scene with three
		// soldiers.
		LevelHandler._Instance.SetLevel(3);
		Run("click Play", "wait 0.5");
		CityLevelHandler lLevels = GameObject.Find("00 Handler").GetComponent<GameHandler>()._CityLevelHandler;
		lLevels.NextLevel();
		Assert.Contains("kills: 0/3", Run("wait 0.5", "show"));
		Assert.Equal(4, LevelHandler._Instance.GetLevel());
		Assert.Equal(3, lLevels.GetComponentsInChildren<SoldierAnimation>().Length);
		// From level 28 with isFromGameOver set, NextLevel goes on to IraqFlats. There the mission
		// is numbered 29 while CurrentLevel is saved as 1.
		LevelHandler._Instance.SetLevel(28);
		LevelHandler._Instance.isFromGameOver = true;
		lLevels.NextLevel();
		string lOut = Run("wait 0.1", "click Play", "wait 0.5", "show");
		Assert.Contains("scene: IraqFlats", lOut);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Contains("text MissionNo: MISSION 29\n", lOut);
		Assert.Contains("kills: 0/1", lOut);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Rules_EveryMissionBuildsItsRowsLevel()
	{
		foreach (Missions.Mission m in Missions.All)
		{
			// Missions 1 to 28 are BrokenCity levels of the same number, and later ones are
			// IraqFlats levels counted from 1, so mission 30 is IraqFlats level 2.
			Play.Run(m.Number <= 28 ? "BrokenCity" : "IraqFlats", Saved);
			LevelHandler._Instance.SetLevel(m.Number <= 28 ? m.Number : m.Number - 28);
			string lOut = Run("click Play", "wait 0.5", "show");
			Assert.Contains("kills: 0/" + m.Enemies + ",", lOut);
			// A timer line must appear exactly when the mission has seconds, for example "text
			// TimeCount: 0:30" for 30.
			Assert.Equal(m.Seconds > 0, lOut.Contains("text TimeCount: 0:" + m.Seconds + "\n"));
			Assert.Empty(EngineHost.Errors);
		}
	}
}
