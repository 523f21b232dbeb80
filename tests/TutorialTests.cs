/*
 * Tests of the tutorial flow that run scenes through Play.Run and then read both the printed
 * output and the saved PlayerPrefs values. Each Play.Run call resets the engine and gives the
 * session a new prefs file, so every case starts only from the prefs lines it passes in. Later
 * steps in the same session are sent through GameplayTests.Run and GameplayTests.Aim. Each test
 * then checks that EngineHost.Errors is empty.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void Job10_BriefingTypesLinesTapsAdvanceAndEachSegmentLoadsItsDestination()
	{
		// The first show comes after only 0.1 seconds, so it records the briefing text part-way
		// through typing. The show after 3 seconds records the full line and the sound; a later
		// show records the reply.
		string lOut = Play.Run("InitCommando", Play.Prefs("int SFX = 1"), "wait 0.1", "show", "wait 3", "show",
			"tap 600 300", "wait 2", "show", "tap 600 300", "tap 600 300", "wait 2", "show");
		// The trailing newline pins the typed text to exactly "Hey" at that moment, not a longer
		// prefix.
		Assert.Contains("text CamandoText: Hey\n", lOut);
		Assert.Contains("sound: May 14 sniper -Text 5", lOut);
		Assert.Contains("text CamandoText: Hey there Sergeant...  / Are you ready for  / your first mission", lOut);
		Assert.Contains("text SoliderText: Yes Captain,  / waiting for your orders", lOut);
		Assert.Contains("scene: BrokenCity", Play.LastShow(lOut));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialSegements"));
		Assert.Empty(EngineHost.Errors);

		// Each segment value starts a fresh session with only TutorialSegements set. In every case
		// the saved counter must rise by one.
		foreach (int lSegment in new[] { 1, 2 })
		{
			lOut = Play.Run("InitCommando", Play.Prefs("int TutorialSegements = " + lSegment), "wait 2", "click Continue", "click Continue", "wait 0.5", "show");
			Assert.Contains(lSegment == 1 ? "scene: BrokenCity" : "scene: LevelSelection", Play.LastShow(lOut));
			Assert.Equal(lSegment + 1, PlayerPrefs.GetInt("TutorialSegements"));
			// The checked key depends on the segment. For segment 1 it is CurrentLevel, expected
			// to be 2. For segment 2 it is IsInitTutorial, expected to be 1.
			Assert.Equal(lSegment == 1 ? 2 : 1, PlayerPrefs.GetInt(lSegment == 1 ? "CurrentLevel" : "IsInitTutorial"));
			Assert.Empty(EngineHost.Errors);
		}
	}

	[Fact]
	public void Job11_FirstStartTutorialMissionsReturnToTheBriefingPauseAndGameOverHideMenuAndRewards()
	{
		// Empty prefs make this a first start. The show is taken while paused, before Resume, so
		// LastShow returns the pause screen.
		string lOut = Play.Run("LevelSelection", "", "wait 3", "tap 600 300", "tap 600 300", "tap 600 300", "wait 2", "click Play", "wait 0.5", "click Pause", "wait 0.5", "show", "click Resume", "wait 0.5");
		string lPause = Play.LastShow(lOut);
		Assert.Contains("screen: GUIPauseCanvas", lPause);
		Assert.DoesNotContain("button Menu", lPause);
		Assert.DoesNotContain("MissionRewards", lPause);
		// Shooting Friend1 must fail the mission. The failed screen offers Retry but neither Menu
		// nor Next.
		GameplayTests.Aim("Friend1");
		string lOver = Play.LastShow(GameplayTests.Run("click Shoot", "wait 3", "show"));
		Assert.Contains("text TitleFailed", lOver);
		Assert.Contains("button Retry", lOver);
		Assert.DoesNotContain("button Menu", lOver);
		Assert.DoesNotContain("button Next", lOver);
		GameplayTests.Run("click Retry", "wait 1", "click OK", "wait 0.5");
		GameplayTests.Aim("Enemy1");
		lOut = Play.LastShow(GameplayTests.Run("click Shoot", "wait 5", "show"));
		Assert.Contains("scene: InitCommando", lOut);
		Assert.Contains("Good work sergeant", lOut);
		lOut = GameplayTests.Run("wait 2", "tap 600 300", "wait 1", "click Play", "wait 0.5");
		Assert.Contains("sound: Sniper radio commands-Clear the area", lOut);
		foreach (string e in new[] { "Enemy1", "Enemy2", "Enemy3" })
		{
			GameplayTests.Aim(e);
			GameplayTests.Run("click Shoot", "wait 2");
		}
		Assert.Contains("text CamandoText: Now You Are Ready", GameplayTests.Run("wait 4", "show"));
		Assert.Contains("scene: LevelSelection", Play.LastShow(GameplayTests.Run("wait 2", "tap 600 300", "wait 2", "show")));
		Assert.Equal(1, PlayerPrefs.GetInt("IsInitTutorial"));
		Assert.Equal(3, PlayerPrefs.GetInt("TutorialSegements"));
		// The tutorial missions are expected to pay no coins, so EarnedCoins stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedCoins"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job12_TrainingStagesCountKillsToTheTargetSaveTheNextStageAndReload()
	{
		string lOut = Play.Run("Training", Play.Prefs("int GunSelected = 1", "int SFX = 1"), "wait 0.5", "show");
		Assert.Contains("sound: Sniper radio commands-Find the guy and take him out", lOut);
		Assert.Contains("target Enemy1", lOut);
		Assert.DoesNotContain("target Enemy2", lOut);
		GameplayTests.Aim("Enemy1");
		lOut = GameplayTests.Run("click Shoot", "wait 0.5", "show");
		// The log reads kills, then the stage target. Here that is 1 kill against a target of 1.
		Assert.Contains("log: 1 : 1", lOut);
		Assert.Contains("sound: Sniper radio commands-Nice shot mission accomplished", lOut);
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialSegements"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsTrainingOn"));
		Assert.Contains("scene: InitCommando", GameplayTests.Run("wait 3", "show"));

		lOut = Play.Run("Training", Play.Prefs("int GunSelected = 1", "int SFX = 1", "int TutorialSegements = 1"), "wait 0.5", "show");
		Assert.Contains("sound: Sniper radio commands-Clear the area", lOut);
		Assert.DoesNotContain("target Enemy1", lOut);
		// Stage 1 aims at Enemy2 to Enemy4, so the log counts up to 3. For example, i = 2 aims at
		// Enemy3 and expects "log: 2 : 3".
		for (int i = 1; i <= 3; i++)
		{
			GameplayTests.Aim("Enemy" + (i + 1));
			Assert.Contains("log: " + i + " : 3", GameplayTests.Run("click Shoot", "wait 2"));
		}
		Assert.Equal(2, PlayerPrefs.GetInt("TutorialSegements"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsTrainingOn"));
		Assert.Contains("scene: InitCommando", GameplayTests.Run("wait 1.5", "show"));
		Assert.Empty(EngineHost.Errors);

		// With stage 2 saved and IsTrainingOn set, no enemy target is shown at all.
		Assert.DoesNotContain("target Enemy", Play.Run("Training", Play.Prefs("int TutorialSegements = 2", "int IsTrainingOn = 1"), "wait 0.5", "show"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job13_StepTutorialInstructionsInOrderOthersIgnoredStepFiveLoadsSceneOne()
	{
		// Splitting on "scene: " leaves the output before the first show in s[0]. The three shows
		// land in s[1] to s[3], in order.
		string[] s = Play.Run("Training", Play.Prefs("int GunSelected = 1", "int IsTrainingOn = 1"), "wait 2.5", "click Pause", "wait 0.5", "click Resume", "wait 2.5", "show",
			"click AimTarget", "wait 2.5", "show", "click AimTarget", "wait 2.5", "show").Split("scene: ");
		Assert.Contains("text InstructionText: Click  / To Zoom-In", s[1]);
		Assert.Contains("text InstructionText: Look Down  / Or  / Move Fast To  / Zoom-Out", s[2]);
		Assert.Contains("text InstructionText: Aim for Target / Click To  / Shoot Enemy", s[3]);
		GameplayTests.Aim("TutorialEnemy");
		s = GameplayTests.Run("click Shoot", "wait 2.5", "show", "click Pause", "wait 3", "click Resume", "wait 2.2", "show", "wait 0.5", "show").Split("scene: ");
		Assert.Contains("text InstructionText: Turn To Pause", s[1]);
		Assert.Contains("text InstructionText: Toturial  / Completed", s[2]);
		// The third show starts with the scene name, so by then InitCommando has been loaded.
		Assert.StartsWith("InitCommando", s[3]);
		// The step tutorial is expected to print no kill-count log, unlike the training stages
		// above.
		Assert.DoesNotContain("log: 1 : 1", string.Join("", s));
		Assert.Empty(EngineHost.Errors);
	}
}
