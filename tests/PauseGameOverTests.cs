/*
 * Checks the pause and game over screens. Prefs builds saved data with levels 1 to pLevels open,
 * Mission lists the commands to enter and start a mission from the map, and WinAll shoots each
 * listed enemy through MissionKindsTests.Shoot. Energy, coins, unlocked levels and the gun choice
 * are read back from PlayerPrefs after each run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseGameOverTests
{
	static string Prefs(int pEnergy, int pCoins, int pLevels, string pMore = "")
	{
		// The refill time is set far in the future so timed refills never add energy during a
		// test. pMore goes in as given, even when empty.
		return Play.Prefs(new[] { "int InitGame = 1", "int IsInitTutorial = 1", "int TutorialSegements = 3", "int Music = 1", "int SFX = 1", "int GunSelected = 2",
			"string EnergyTime = 01/01/2100 00:00:00", "int Energy = " + pEnergy, "int EarnedCoins = " + pCoins, pMore }
			.Concat(Enumerable.Range(1, pLevels).Select(i => "int Level" + i + " = 1")).ToArray());
	}

	/// Enter mission n from the map and start it.
	static string[] Mission(int n, params string[] pThen)
	{
		return new[] { "click " + n, "click Enter", "wait 2", "click Play", "wait 1" }.Concat(pThen).ToArray();
	}

	/// Shoots every enemy that show lists, as a person would, until the mission is won; what the game over screen shows.
	static string WinAll()
	{
		// Targets marked "(own)" are friends or hostages and are skipped. The list is built before
		// the first shot because kills change what "show" prints.
		foreach (string t in GameplayTests.Show().Split('\n').Where(l => l.StartsWith("target ") && !l.Contains("(own)")).Select(l => l.Split(' ', ':')[1]).ToList())
			MissionKindsTests.Shoot(t);
		return GameplayTests.Run("wait 4", "show");
	}

	/// What each "show" printed, in order.
	static string[] Shows(string pOutput)
	{
		return pOutput.Split("scene: ").Skip(1).ToArray();
	}

	[Fact]
	public void PauseFreezesAndOffersResumeRetryMenuAndPages()
	{
		// Pausing sets timeScale to 0 and shows the mission briefing. The Coin and Settings pages
		// open from the pause screen, and MusicOn saves Music as 0.
		string o = Play.Run("BrokenCity", Prefs(1, 800, 1), "click Play", "wait 1", "click Pause", "wait 1", "show", "click Coin", "show", "click Settings", "click MusicOn", "show");
		string[] s = Shows(o);
		Assert.Contains("screen: GUIPauseCanvas\ntext MissionNo: 1\ntext Objective: FIND AND KILL THE ENEMY SOLDIER", s[0]);
		Assert.Contains("text MissionRewards: 100 COINS", s[0]);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("button BuyBtn5", s[1]);
		Assert.Contains("sound stops: SniperTune", o);
		Assert.Contains("button MusicOff", s[2]);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));

		// Starting with 1 energy, the first Retry restarts the mission, so the radio line plays
		// twice. The second Retry finds 0 energy and opens the energy page instead. Menu returns
		// to LevelSelection with gun 1 selected and the gun 2 trial off.
		o = Play.Run("BrokenCity", Prefs(1, 800, 1, "int Gun2TrailEnabled = 1"), "click Play", "wait 1", "click Pause", "click Resume", "wait 1", "show",
			"key Escape", "wait 1", "click Retry", "wait 1", "show", "key Escape", "wait 1", "click Retry", "show", "click Menu", "wait 1", "show");
		s = Shows(o);
		Assert.Contains("screen: GUIGamePlayCanvas", s[0]);
		Assert.Contains("screen: GUIGamePlayCanvas", s[1]);
		Assert.Equal(2, o.Split("sound: Sniper radio commands-Find the guy").Length - 1);
		Assert.Contains("screen: GUIPauseCanvas", s[2]);
		Assert.Contains("text NextEnergy: Next energy in", s[2]);
		Assert.StartsWith("LevelSelection", s[3]);
		Assert.Equal(0, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(1, PlayerPrefs.GetInt("GunSelected"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gun2TrailEnabled"));

		s = Shows(Play.Run("LevelSelection", Prefs(1, 0, 50), Mission(50, "key Escape", "wait 1", "show")));
		Assert.Contains("text MissionNo: 50\ntext Objective: SUPPORT THE TROOPS", s[0]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void GameOverPaysTheKillsUnlocksTheNextMissionAndGoesOn()
	{
		Play.Run("LevelSelection", Prefs(1, 5000, 28), Mission(28));
		// Entering mission 28 takes energy from 1 to 0, so the first Next opens the energy page.
		// BuyEnergy spends 5000 of the 5400 coins to fill energy, and the second Next enters
		// mission 29, leaving 4 energy and 400 coins.
		string o = WinAll() + GameplayTests.Run("click Next", "show", "click BuyEnergy", "click Next", "wait 1", "click Play", "wait 1", "click OK", "key Escape", "wait 1", "show");
		string[] s = Shows(o);
		Assert.Contains("screen: GUIGameOverCanvas\ntext MissionNo: 28", s[0]);
		Assert.Contains("text TitleSuccess: MISSION COMPLETE\ntext Kills: 4/4\ntext MissionReward: 400 COINS\ntext HeadShotReward: 0 COINS\ntext TotalCoins: 400\nbutton Next", s[0]);
		Assert.Contains("text EarnedCoins: 5400", s[0]);
		Assert.Contains("text NextEnergy: Next energy in", s[1]);
		Assert.StartsWith("IraqFlats\nscreen: GUIPauseCanvas\ntext MissionNo: 29", s[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("Level29"));
		Assert.False(PlayerPrefs.HasKey("Level57"));
		Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(400, PlayerPrefs.GetInt("EarnedCoins"));
		Assert.Empty(EngineHost.Errors);

		Play.Run("LevelSelection", Prefs(1, 800, 50), Mission(50));
		o = WinAll();
		Assert.Contains("text Kills: 6/6", Shows(o)[0]);
		// Mission 50 is the last, so after the win there is no Next button.
		Assert.DoesNotContain("button Next", Shows(o)[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("Level51"));
		Assert.False(PlayerPrefs.HasKey("Level79"));

		// The truck mission fails after 31 s. Entry and Retry each take one energy (2 down to 0),
		// and no coins are paid and no level is unlocked.
		o = Play.Run("LevelSelection", Prefs(2, 800, 28), Mission(28, "wait 31", "show", "click Retry", "wait 1", "show", "click OK", "wait 31", "show", "click Menu", "wait 1", "show"));
		s = Shows(o);
		Assert.Contains("text MissionNo: 28\ntext Objective: TRUCK IS CARRYING AN IMPORTANT INTEL. TERRORIST ARE TRYING TO DESTROY IT. PROTECT THE TRUCK  IN 30 SECONDS\nbutton Retry\nbutton Menu\ntext TitleFailed: MISSION FAILED", s[0]);
		Assert.DoesNotContain("button Next", s[0]);
		Assert.Contains("text MissionNo: MISSION 28", s[1]);
		Assert.Contains("text TitleFailed: MISSION FAILED", s[2]);
		Assert.DoesNotContain("EnergyAnimText", s[2]);
		Assert.StartsWith("LevelSelection", s[3]);
		Assert.Equal(0, PlayerPrefs.GetInt("Energy"));
		Assert.False(PlayerPrefs.HasKey("Level29"));
		Assert.Equal(800, PlayerPrefs.GetInt("EarnedCoins"));
	}

	/// Refill and video are off at full energy; a refill with too few coins opens the coins page.
	[Fact]
	public void EnergyRefillNeedsRoomAndCoins()
	{
		// Retry takes energy from 5 to 4. A refill then needs 5000 coins, and 4999 is one short,
		// so BuyEnergy opens the coins page instead.
		string o = Play.Run("BrokenCity", Prefs(5, 4999, 1), "click Play", "wait 1", "click Pause", "click Energy", "show",
			"click WatchVideoEnergy", "click Retry", "wait 1", "key Escape", "wait 1", "click Energy", "click BuyEnergy", "show");
		string[] s = Shows(o);
		Assert.Contains("text NextEnergy: Energy Full / Get back to kill", s[0]);
		Assert.Contains("button BuyEnergy (off)\nbutton WatchVideoEnergy (off)", s[0]);
		Assert.DoesNotContain("Show_Video_Ads", o);
		Assert.Contains("button BuyBtn2", s[1]);
		Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(4999, PlayerPrefs.GetInt("EarnedCoins"));
	}
}
