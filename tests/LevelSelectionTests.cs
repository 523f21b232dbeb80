/*
 * Drives the LevelSelection scene with scripted clicks, waits, keys and drags, then checks what
 * each "show" printed and what was saved in PlayerPrefs. Saved builds a post-tutorial prefs text,
 * and Run starts the scene from it and fails on any engine error. Paid keeps issuing commands to
 * the scene that is already running, with the bridge answering paid or watched, so Run must come
 * first. Shows cuts the output into one chunk per "show", in order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectionTests
{
	/// Saved data after the tutorial: energy, coins and the next refill pMinutes from now.
	static string Saved(int pEnergy = 5, int pCoins = 0, double pMinutes = 5, params string[] pMore)
	{
		// The fixed entries mark the first start and tutorial as done, open level 1 and turn on
		// music, effects and gun 1, so the scene opens on the map. pMore is appended to add
		// further keys.
		return Play.Prefs(new[] { "int IsInitTutorial = 1", "int InitGame = 1", "int Level1 = 1", "int Music = 1", "int SFX = 1", "int GunSelected = 1",
			"int Energy = " + pEnergy, "int EarnedCoins = " + pCoins, "string EnergyTime = " + DateTime.Now.AddMinutes(pMinutes) }.Concat(pMore).ToArray());
	}

	static string Run(string pPrefs, params string[] pCommands)
	{
		string lOut = Play.Run("LevelSelection", pPrefs, pCommands);
		// Every test goes through this check, so an engine error logged anywhere in the run fails
		// it.
		Assert.Empty(EngineHost.Errors);
		return lOut;
	}

	/// More commands on the running scene, with the bridge answering paid and watched.
	static string Paid(params string[] pCommands)
	{
		// This is set before the commands run, so each ads or purchase request they send gets a
		// paid or watched answer.
		ExternalInterfaceHandler.Instance.AnswerForTest(true);
		StringWriter lOut = new StringWriter();
		// A fresh writer keeps the earlier Run output out of the result.
		EngineHost.Out = lOut;
		foreach (string c in pCommands) Commands.Run(c);
		Assert.Empty(EngineHost.Errors);
		return lOut.ToString();
	}

	/// <summary>
	/// The text before the first "scene: " was printed before any show, so it is dropped and index
	/// 0 is the first show.
	/// </summary>
	static string[] Shows(string pOut) { return pOut.Split("scene: ").Skip(1).ToArray(); }

	[Fact]
	public void Job1_FirstStartSetsUpSavedDataAndOpensTheBriefing()
	{
		// Empty prefs means a first start: the scene moves on to InitCommando and saves the
		// defaults checked below.
		string lOut = Run("", "show");
		Assert.Contains("scene: InitCommando", Play.LastShow(lOut));
		foreach (string k in new[] { "Level1", "Music", "SFX", "GunSelected" }) Assert.Equal(1, PlayerPrefs.GetInt(k));
		Assert.Equal(5, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialSegements"));
	}

	[Fact]
	public void Job2_PickMissionShowsItsBriefingOrLockAndTheMapTurns()
	{
		// With only the tutorial flag saved, mission 2 offers a two-video unlock and mission 3
		// shows only the lock text. Dragging the map 800 to the left turns it one page.
		string[] s = Shows(Run(Play.Prefs("int IsInitTutorial = 1"), "click 2", "show", "click 3", "show", "click 1", "show", "drag Maps -800", "wait 1", "show"));
		Assert.Contains("text MissionCount: MISSION 2\n", s[0]);
		Assert.Contains("text LockText: Want to Unlock", s[0]);
		Assert.Contains("text WatchVideoText: Watch 2 / Videos", s[0]);
		Assert.Contains("text LockText: Play previous levels / to unlock this level", s[1]);
		Assert.DoesNotContain("WatchVideoUnlockBtn", s[1]);
		Assert.Contains("text Objective: FIND AND KILL THE ENEMY SOLDIER", s[2]);
		Assert.Contains("text MissionRewards: REWARD 100 COINS", s[2]);
		Assert.Contains("selected: 1\n", s[2]);
		Assert.Contains("map page: 2", s[3]);
		// The saved page is one less than the printed page number.
		Assert.Equal(1, PlayerPrefs.GetInt("MapPage"));
	}

	[Fact]
	public void Job3_EnterCostsEnergyAndLoadsTheMissionsSceneAtItsLevel()
	{
		foreach (int m in new[] { 28, 29 })
		{
			// Each pass opens mission m and enters it at full energy. After 0.02 s the bar reads
			// 0.30 and energy has gone from 5 to 4. After a second, mission 28 has loaded
			// BrokenCity at level 28, and mission 29 has loaded IraqFlats at level 1.
			string lOut = Run(Saved(5, 0, 5, "int Level" + m + " = 1"), "click " + m, "click Enter", "wait 0.02", "show", "wait 1", "show");
			Assert.Contains("bar ProgressBar: 0.30", Shows(lOut)[0]);
			Assert.Contains("energy: 4", Shows(lOut)[0]);
			Assert.StartsWith(m == 28 ? "BrokenCity" : "IraqFlats", Shows(lOut)[1]);
			Assert.Equal(m == 28 ? 28 : 1, LevelHandler._Instance.GetLevel());
			Assert.Equal(4, PlayerPrefs.GetInt("Energy"));
		}
	}

	[Fact]
	public void Job4_EnergyPageRefillVideoCountdownAndTimedRefill()
	{
		// The video request gets no answer, so nothing changes. BuyEnergy then spends all 5000
		// coins to take energy from 2 to 5, after which the page reads full and the button is off.
		string[] s = Shows(Run(Saved(2, 5000, 3), "click Energy", "show", "click WatchVideoEnergy", "click BuyEnergy", "show"));
		Assert.Contains("text NextEnergyText: Next energy in", s[0]);
		Assert.Contains("text RefillMinutes: 2\ntext Unit: m\n", s[0]);
		Assert.Contains("energy: 2", s[0]);
		Assert.Contains("request: Show_Video_Ads 2", s[0]);
		Assert.Contains("text NextEnergyText: Energy Full / Get back to kill", s[1]);
		Assert.Contains("button BuyEnergy (off)", s[1]);
		Assert.Equal(5, PlayerPrefs.GetInt("Energy"));
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedCoins"));

		// A refill time 12 minutes in the past takes energy from 1 to 4 and sets the next refill
		// about 3 minutes ahead. This fits one unit every 5 minutes, due at -12, -7 and -2.
		Assert.Contains("energy: 4", Run(Saved(1, 0, -12), "wait 0.1", "show"));
		Assert.InRange((LevelHandler._Instance.GetEnergyTime() - DateTime.Now).TotalMinutes, 2.9, 3);
	}

	[Fact]
	public void Job5_CoinsPageBillingUnpaidChangesNothingAWatchedVideoCountsUp()
	{
		string lOut = Run(Saved(), "click Coin", "show", "click BuyBtn2", "click WatchVideoCoins");
		Assert.Contains("button BuyBtn5", lOut);
		Assert.Contains("request: InAppConsumable 1", lOut);
		Assert.Contains("request: Show_Video_Ads 3", lOut);
		Assert.Equal(0, PlayerPrefs.GetInt("EarnedCoins"));

		// Once the video counts as watched, the 1000 coins are saved at once. The shown value is
		// still counting 0.05 s later while the CoinAnimator clone is active, and 2 s after that
		// it reads 1000 and the clone is gone.
		lOut = Paid("click WatchVideoCoins", "wait 0.05", "show");
		Assert.Equal(1000, PlayerPrefs.GetInt("EarnedCoins"));
		Assert.DoesNotContain("text CoinsValue: 0\n", lOut);
		Assert.DoesNotContain("text CoinsValue: 1000\n", lOut);
		Assert.Contains(EngineHost.ActiveObjects(), g => g.name == "CoinAnimator(Clone)");
		Assert.Contains("text CoinsValue: 1000\n", Paid("wait 2", "show"));
		Assert.DoesNotContain(EngineHost.ActiveObjects(), g => g.name == "CoinAnimator(Clone)");
	}

	[Fact]
	public void Job6_GunsTabsEquipAndTheLockedGunsOffers()
	{
		// Gun2TrailBuy puts gun 2 on trial for 1000 coins (1500 down to 500). Equipping gun 1
		// afterwards leaves the trail flag set.
		string[] s = Shows(Run(Saved(5, 1500), "click Guns", "show", "click Gun2_Btn", "click EquipGun2", "show",
			"click Gun2Purchase", "click Gun2TrailWatchVideo", "click Gun2TrailBuy", "show", "click Gun1_Btn", "click EquipGun1", "show"));
		Assert.Contains("text Gun1Text: Equipped", s[0]);
		Assert.Contains("selected: Gun1_Btn EquipGun1\n", s[0]);
		Assert.Contains("text Gun2Text: Unlock", s[1]);
		Assert.Contains("button Gun2TrailBuy", s[1]);
		Assert.Contains("request: InAppNonConsumable 1", s[1]);
		Assert.Contains("request: Show_Video_Ads 4", s[1]);
		Assert.Contains("text Gun2Text: Equipped", s[2]);
		Assert.Contains("text TrailLeftText", s[2]);
		Assert.DoesNotContain("Gun2TrailBuy", s[2]);
		Assert.Contains("text Gun1Text: Equipped", s[3]);
		Assert.Equal(1, PlayerPrefs.GetInt("GunSelected"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gun2TrailEnabled"));
		Assert.Equal(500, PlayerPrefs.GetInt("EarnedCoins"));
	}

	[Fact]
	public void Job7_SettingsTurnSoundOffAndOnAndChooseControls()
	{
		// MusicOn and SFXOn are shown while each sound is on, and clicking them turns that sound
		// off. The Off buttons turn it back on, and RightControls saves Controls as 1.
		string lOut = Run(Saved(), "click Settings", "click MusicOn", "click SFXOn", "show", "click SFXOff", "click MusicOff", "click RightControls", "show");
		Assert.Contains("sound stops: SniperTune\nsound: ButtonClick\nscene", lOut);
		Assert.Contains("button MusicOff\nbutton SFXOff", Shows(lOut)[0]);
		Assert.Contains("sound: ButtonClick\nsound: SniperTune\nsound: ButtonClick", lOut);
		Assert.Contains("button MusicOn\nbutton SFXOn", Shows(lOut)[1]);
		Assert.Contains(" RightControls\n", Play.LastShow(lOut));
		Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
	}

	[Fact]
	public void Job8_BackKeyClosesTheOpenPageThenAsksToQuit()
	{
		// The first Escape closes the open page. The second, with no page left open, sends
		// ApplicationQuit and the run ends.
		string lOut = Run(Saved(), "click Settings", "key Escape", "show", "key Escape");
		Assert.DoesNotContain("button MusicOn", Play.LastShow(lOut));
		Assert.EndsWith("request: ApplicationQuit \nquit\n", lOut);
	}

	[Fact]
	public void Job9_UnlockButtonsReloadWithTheMissionsOpen()
	{
		string[] s = Shows(Run(Saved(), "click Unlock28Levels", "wait 0.1", "show", "click UnlockAllLevels", "wait 0.1", "show"));
		Assert.Contains("missions unlocked: 28", s[0]);
		Assert.Contains("selected: 28\n", s[0]);
		Assert.Contains("missions unlocked: 50", s[1]);
		Assert.Contains("text LevelText: 02", s[1]);
	}

	[Fact]
	public void Job35_MusicAtStartClickEffectsAndSavedMute()
	{
		string lOut = Run(Saved(), "click Coin");
		Assert.StartsWith("sound: Menutune\nsound: SniperTune\n", lOut);
		Assert.Contains("sound: ButtonClick", lOut);
		lOut = Run(Saved(5, 0, 5, "int Music = 0", "int SFX = 0"), "click Coin");
		Assert.Contains("sound stops: SniperTune", lOut);
		Assert.DoesNotContain("ButtonClick", lOut);
		lOut = Play.Run("BrokenCity", "", "click Play");
		Assert.DoesNotContain("sound stops", lOut);
		Assert.Contains("sound: ButtonClick", lOut);
	}

	[Fact]
	public void EnergyAndCoinChecksGuardEveryCost()
	{
		// With 0 energy, Enter stays on the map and opens the energy page. With 0 coins, BuyEnergy
		// then opens the coins page.
		string lOut = Run(Saved(0, 0, 5), "click Enter", "wait 1", "show", "click BuyEnergy", "show");
		Assert.StartsWith("LevelSelection", Shows(lOut)[0]);
		Assert.Contains("button BuyEnergy", Shows(lOut)[0]);
		Assert.Contains("button BuyBtn2", Shows(lOut)[1]);
		Assert.Equal(0, PlayerPrefs.GetInt("Energy"));

		Run(Saved(5, 5000), "click Energy", "click BuyEnergy");
		Paid("click WatchVideoEnergy");
		Assert.Equal(5000, PlayerPrefs.GetInt("EarnedCoins"));
		Assert.Equal(5, PlayerPrefs.GetInt("Energy"));

		// 999 coins is one short of the 1000 the trail costs in Job6, so gun 1 stays selected.
		Run(Saved(5, 999), "click Guns", "click Gun2_Btn", "click EquipGun2", "click Gun2TrailBuy");
		Assert.Equal(999, PlayerPrefs.GetInt("EarnedCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("GunSelected"));
	}

	[Fact]
	public void WatchedVideosAndPaymentsUnlockTheMissionAddEnergyAndBuyTheGun()
	{
		// Mission 2 needs two watched videos: the first lowers the count to one and leaves Level2
		// locked, and the second unlocks it.
		Run(Saved(), "click 2");
		Assert.Contains("text WatchVideoText: Watch 1 / Video", Paid("click WatchVideoUnlockBtn", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
		string lOut = Paid("click WatchVideoUnlockBtn", "show");
		Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
		Assert.Contains("button Enter", lOut);

		Run(Saved(3, 0, 3), "click Energy");
		Paid("click WatchVideoEnergy");
		Assert.Equal(4, PlayerPrefs.GetInt("Energy"));

		// The bridge still answers paid, so Gun2Purchase unlocks gun 2 and equipping it saves
		// GunSelected as 2.
		Paid("click Guns", "click Gun2_Btn", "click EquipGun2", "click Gun2Purchase", "click EquipGun1", "click EquipGun2");
		Assert.Equal(1, PlayerPrefs.GetInt("Gun2Unlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("GunSelected"));
	}
}
