using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// Builds the pause and game over screens of a gameplay scene under pParent, and the energy clock
	/// that starts on the pause screen's refill time. The pause screen is built active, as the game's
	/// scene holds it (the ScreenManager hides it at Start): its first OnEnable is on waking, so each
	/// pause is a later one, which shows the mission reward.
	public static void PauseAndGameOverScreens(Transform pParent, GameHandler pHandler, out GUIPause pPause, out GUIGameOver pGameOver)
	{
		InGameTimeHandler lClock = Build.Node("InGameTimeHandler", pParent, typeof(InGameTimeHandler)).GetComponent<InGameTimeHandler>();
		pPause = GameplayScreen<GUIPause>("GUIPauseCanvas", pParent, lClock, out Transform lPanel);
		Build.Set(pPause, "_ResumeBtn", Build.Button("Resume", lPanel).gameObject);
		pPause._MissionRewardsTitle = Build.Text("MissionRewardsTitle", lPanel, "MISSION REWARDS").gameObject;
		Build.Set(pPause, "_TextMissionRewards", Build.Text("MissionRewards", lPanel));
		pPause._Divider2 = Build.Ui("Divider2", lPanel, typeof(Image));
		Build.Set(pPause, "_GUICamera", GameObject.Find("00 GUICamera").transform);

		pGameOver = GameplayScreen<GUIGameOver>("GUIGameOverCanvas", pParent, null, out lPanel);
		foreach (var (f, n, t) in new[] { ("_TitleSuccess", "TitleSuccess", "MISSION COMPLETE"), ("_TitleFailed", "TitleFailed", "MISSION FAILED"), ("_killedFriendlyTitle", "KilledFriendlyTitle", "FRIENDLY KILLED") })
		{
			GameObject g = Build.Text(n, lPanel, t).gameObject;
			g.SetActive(n != "KilledFriendlyTitle");
			Build.Set(pGameOver, f, g);
		}
		foreach (var (f, n) in new[] { ("_EnemiesKilledText", "Kills"), ("_MissionRewardText", "MissionReward"), ("_HeadShotText", "HeadShotReward"), ("_TotalCoinText", "TotalCoins") })
			Build.Set(pGameOver, f, Build.Text(n, lPanel));
		Build.Set(pGameOver, "_NextBtn", Build.Button("Next", lPanel).gameObject);
		GameObject lOkay = Build.Button("OkayTutorial", lPanel).gameObject;
		lOkay.SetActive(false);
		Build.Set(pGameOver, "_Okay", lOkay);
	}

	/// What both screens bind by the same names: mission, objective, Retry and Menu on a scaled panel;
	/// coins, energy and settings on a scaled bar; the three pages; coin animator and progress bar.
	/// The pause screen (the one given the clock) is active, the game over screen inactive. Every
	/// button reports to the screen, as the scene assigns it (those on hidden pages too).
	static T GameplayScreen<T>(string pName, Transform pParent, InGameTimeHandler pClock, out Transform pPanel) where T : GUIItemsManager
	{
		GameObject lRoot = Build.Ui(pName, pParent, typeof(Canvas));
		lRoot.SetActive(pClock != null);
		T s = lRoot.AddComponent<T>();
		Transform Ui(string pObject, Transform p, string pField = null)
		{
			GameObject g = Build.Ui(pObject, p);
			if (pField != null) Build.Set(s, pField, g);
			return g.transform;
		}
		Text Label(string pField, string pObject, Transform p, string pShown = "")
		{
			Text t = Build.Text(pObject, p, pShown);
			Build.Set(s, pField, t);
			return t;
		}
		void Button(string pObject, Transform p, string pField = null)
		{
			GameObject g = Build.Button(pObject, p).gameObject;
			if (pField != null) Build.Set(s, pField, g);
		}
		Transform lPanel = pPanel = Ui("Panel", lRoot.transform), lBar = Ui("TopBar", lRoot.transform);
		Build.Set(s, "_GUIScaleTransition", new[] { lPanel, lBar }.Select(p =>
		{
			GUIScaleTransition t = p.gameObject.AddComponent<GUIScaleTransition>();
			Build.Set(Build.Set(Build.Set(t, "_X", true), "_Y", true), "_Speed", 5f);
			return t;
		}).ToArray());
		Label("_MissionNo", "MissionNo", lPanel);
		Label("Objective", "Objective", lPanel);
		Button("Retry", lPanel, "_RetryBtn");
		Button("Menu", lPanel, "_MenuBtn");

		Button("Coin", lBar, "_CoinsBtn");
		Label("_EarnedCoinsText", "EarnedCoins", lBar);
		Button("Energy", lBar);
		Transform lIcons = Ui("EnergyBar", lBar);
		Build.Set(s, "_Energy", Enumerable.Range(1, 5).Select(i => Build.Ui("Energy" + i, lIcons, typeof(Image))).ToArray());
		Label("_EnergyAnimText", "EnergyAnimText", lBar, "-1").gameObject.SetActive(false);
		Button("Settings", lBar);

		Transform lPage = Ui("EnergyPage", lRoot.transform, "_EnergyPage");
		Label("_NextEnergyText", "NextEnergy", lPage);
		Transform lTime = Ui("RefillTime", lPage);
		Text lMinutes = Label("_RefillTimeMinutes", "RefillMinutes", lTime), lSeconds = Label("_RefillTimeSeconds", "RefillSeconds", lTime);
		Build.Text("Unit", lMinutes.transform);
		Build.Text("Unit", lSeconds.transform);
		if (pClock != null)
		{
			pClock._MinutesText = lMinutes;
			pClock._SecondsText = lSeconds;
		}
		Build.Set(s, "_RefillEnergy", Build.Button("BuyEnergy", lPage));
		Build.Set(s, "_WatchVideoEnergy", Build.Button("WatchVideoEnergy", lPage));
		Button("EnergyPageClose", lPage);

		lPage = Ui("CoinsPage", lRoot.transform, "_CoinsPage");
		Build.Set(s, "_CoinsImage", Enumerable.Range(0, 5).Select(i => Build.Ui("CoinsImage" + i, lPage, typeof(Image))).ToArray());
		foreach (string n in new[] { "WatchVideoCoins", "BuyBtn2", "BuyBtn3", "BuyBtn4", "BuyBtn5", "CoinsPageClose" })
			Button(n, lPage);

		lPage = Ui("SettingsPage", lRoot.transform, "_SettingsPage");
		foreach (var (n, f) in new[] { ("MusicOn", "_MusicOn"), ("MusicOff", "_MusicOff"), ("SFXOn", "_SfxOn"), ("SFXOff", "_SfxOff"), ("SettingsPageClose", null) })
			Button(n, lPage, f);
		Build.Set(s, "_LeftCtrl", Build.Button("LeftControls", lPage));
		Build.Set(s, "_RightCtrl", Build.Button("RightControls", lPage));

		GameObject lCoin = Build.Ui("CoinAnimator", Ui("CoinLayer", lRoot.transform), typeof(Image));
		lCoin.SetActive(false);
		CoinAnimatios lAnimator = lCoin.AddComponent<CoinAnimatios>();
		Build.Set(lAnimator, "_CurveY", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)));
		Build.Set(lAnimator, "_AnimationSpeed", 2f);
		Build.Set(s, "_CoinAnimator", lCoin);

		Transform lProgress = Ui("ProgressBg", lRoot.transform, "_ProgressBg");
		Image lFill = Build.Ui("ProgressBar", lProgress, typeof(Image)).GetComponent<Image>();
		lFill.fillAmount = 0;
		Build.Set(s, "_ProgressBar", lFill);
		lProgress.gameObject.SetActive(false);
		foreach (GUIItem i in lRoot.GetComponentsInChildren<GUIItem>(true))
			i._GUIItemsManager = s;
		return s;
	}
}
