/*
 * Builds the map screen's hierarchy under one canvas and wires each piece into a
 * GuiLevelSelectionCanvas by field name. It then adds the camera, sound, gun, event and
 * refill-timer objects, and sets a ScreenManager to use the screen as its only screen and its
 * start screen. The local helpers share that screen: Bind writes a named field on it, and Group,
 * Button and Label create a node and bind it when given a field. The Text objects made for the
 * refill time go to both the screen and the InGameTimeHandler. Last, a console command reads the
 * built objects back to report the screen's state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static partial class Scenes
{
	/// The map screen: missions 1-28 on the first map page, 29-50 on the second, the mission panel and
	/// the buttons below, and the energy, coins, settings and guns pages (active until the screen's
	/// Start hides them, so that their buttons get the screen).
	public static void LevelSelection()
	{
		ScreenManager lManager = Build.Node("ScreenManager", null, typeof(ScreenManager)).GetComponent<ScreenManager>();

		GameObject lCanvas = Build.Ui("GuiLevelSelectionCanvas", null, typeof(Canvas), typeof(CanvasGroup));
		GuiLevelSelectionCanvas lScreen = lCanvas.AddComponent<GuiLevelSelectionCanvas>();

		// Each field string names a field of GuiLevelSelectionCanvas, and the value is written
		// through Build.Set.
		void Bind(string pField, object pValue) { Build.Set(lScreen, pField, pValue); }
		Transform Group(string pName, Transform pParent, string pField = null)
		{
			GameObject g = Build.Ui(pName, pParent);
			if (pField != null) Bind(pField, g);
			return g.transform;
		}
		GUIItemButton Button(string pName, Transform pParent)
		{
			GUIItemButton b = Build.Button(pName, pParent);
			// Each button's pressed and disabled sprites are named after it, for example "Coin
			// pressed" and "Coin off". ShowExtra lists a button as selected when its image shows
			// the pressed sprite.
			b.GetComponent<Button>().spriteState = new SpriteState { pressedSprite = new Sprite(pName + " pressed"), disabledSprite = new Sprite(pName + " off") };
			return b;
		}
		Text Label(string pName, Transform pParent, string pField, string pText = "")
		{
			Text t = Build.Text(pName, pParent, pText);
			Bind(pField, t);
			return t;
		}
		Transform c = lCanvas.transform;

		GameObject lView = Build.Ui("MapScrollView", c, typeof(ScrollRect));
		((RectTransform)lView.transform).sizeDelta = new Vector2(1280, 720);
		CustomScrollItem lBackground = Build.Ui("MapBackground", lView.transform, typeof(Image)).AddComponent<CustomScrollItem>();
		// _StartPos keeps its zero default. As the snap's value goes from 0 to 1, the background
		// slides from x 0 to x -640, half of the 1280 the content travels between the two pages.
		Build.Set(lBackground, "_EndPos", new Vector2(-640, 0));
		RectTransform lMaps = (RectTransform)Group("Maps", lView.transform);
		// Laid out as a scroll view's content: stretched over the view, pivot on its left edge, the
		// pages side by side from there (the scroll snap widens it to hold them).
		lMaps.pivot = new Vector2(0, 0.5f);
		lMaps.anchorMin = Vector2.zero;
		lMaps.anchorMax = Vector2.one;
		lMaps.sizeDelta = Vector2.zero;
		Bind("_Maps", lMaps);
		GameObject lPaging = Build.Ui("MapPaging", c, typeof(PagingDelegate));
		// Page p sits at x (p-1)*1280, so page 1 is at 0 and page 2 at 1280, and each page gets
		// one toggle dot in the paging row.
		for (int p = 1; p <= 2; p++)
		{
			RectTransform lPage = (RectTransform)Build.Ui("Map" + p, lMaps, typeof(Image)).transform;
			lPage.sizeDelta = new Vector2(1280, 720);
			lPage.anchoredPosition = new Vector2((p - 1) * 1280, 0);
			Build.Ui("MapDot" + p, lPaging.transform, typeof(Toggle));
		}
		GUIItemButton[] lLevels = new GUIItemButton[50];
		for (int i = 0; i < 50; i++)
		{
			// Indices 0-27 (missions 1-28) go on the first page and the rest on the second; for
			// example, i = 28 puts mission 29 on page 2. Each button is named and labelled with
			// its 1-based mission number.
			lLevels[i] = Button((i + 1).ToString(), lMaps.GetChild(i < 28 ? 0 : 1));
			Build.Text("No", lLevels[i].transform, (i + 1).ToString());
			// ShowExtra reads each button's child at index 1 and counts the mission as unlocked
			// when that child is inactive.
			Build.Ui("Lock", lLevels[i].transform, typeof(Image));
		}
		Bind("_LevelNo", lLevels);
		// One zero entry per mission, the same length as _LevelNo.
		Bind("_EnemyStrengthInLevel", new int[50]);
		lView.GetComponent<ScrollRect>().content = lMaps;
		HorizontalScrollSnap lSnap = lView.AddComponent<HorizontalScrollSnap>();
		// A page is 1280 wide, the same as the view and the page spacing set above.
		lSnap._PageSize = 1280;
		lSnap._PlayerPrefString = "MapPage";
		lSnap.PagingDelegate = lPaging.GetComponent<PagingDelegate>();
		lSnap._ScrollItems = new[] { lBackground };

		GUIItemButton lCoin = Button("Coin", c);
		Bind("_CoinsBtn", lCoin.gameObject);
		Label("CoinsValue", lCoin.transform, "_CoinsValue");
		Transform lEnergyBtn = Button("Energy", c).transform;
		GameObject[] lEnergy = new GameObject[5];
		// Five energy pips sit under the energy button, and ShowExtra reports energy as the number
		// of them that are active.
		for (int i = 0; i < 5; i++) lEnergy[i] = Build.Ui("Energy" + (i + 1), lEnergyBtn, typeof(Image));
		Bind("_Energy", lEnergy);
		Label("EnergyAnimText", lEnergyBtn, "_EnergyAnimText", "-1").gameObject.SetActive(false);

		Transform lBottom = Group("BottomButtons", c, "_BottomButtons");
		Label("MissionCount", lBottom, "_TextMissionCount");
		Label("LevelText", lBottom, "_LevelText");
		Transform lUnlocked = Group("UnlockedPanel", lBottom, "_UnlockedPanel");
		Label("Objective", lUnlocked, "_TextObjective");
		Label("MissionRewards", lUnlocked, "_TextMissionRewards");
		Button("Enter", lUnlocked);
		Transform lLocked = Group("LockedPanel", lBottom, "_LockedPanel");
		Label("LockText", lLocked, "_LockText");
		GUIItemButton lWatch = Button("WatchVideoUnlockBtn", lLocked);
		Bind("_WatchVideoBtn", lWatch.gameObject);
		Label("WatchVideoText", lWatch.transform, "_WatchVideoText");
		// These bottom buttons are created but not bound to any screen field.
		foreach (string n in new[] { "Guns", "Settings", "UnlockAllLevels", "Unlock28Levels", "TempRestart" }) Button(n, lBottom);

		Transform lEnergyPage = Group("EnergyPage", c, "_EnergyPage");
		Button("EnergyPageClose", lEnergyPage);
		Label("NextEnergyText", lEnergyPage, "_NextEnergyText");
		Transform lRefill = Group("RefillTime", lEnergyPage);
		Text lMinutes = Label("RefillMinutes", lRefill, "_RefillTimeMinutes");
		Text lSeconds = Label("RefillSeconds", lRefill, "_RefillTimeSeconds");
		// Each time value gets its own Unit text as a child.
		Build.Text("Unit", lMinutes.transform);
		Build.Text("Unit", lSeconds.transform);
		Bind("_WatchVideoEnergy", Button("WatchVideoEnergy", lEnergyPage));
		Bind("_RefillEnergy", Button("BuyEnergy", lEnergyPage));

		Transform lCoinsPage = Group("CoinsPage", c, "_CoinsPage");
		Button("CoinsPageClose", lCoinsPage);
		// Each of the five coin buttons gets a CoinsImage child, and the images are bound as one
		// array in button order, so index 0 belongs to WatchVideoCoins and index 4 to BuyBtn5.
		Bind("_CoinsImage", new[] { "WatchVideoCoins", "BuyBtn2", "BuyBtn3", "BuyBtn4", "BuyBtn5" }
			.Select(n => Build.Ui("CoinsImage", Button(n, lCoinsPage).transform, typeof(Image))).ToArray());

		Transform lSettings = Group("SettingsPage", c, "_SettingsPage");
		Button("SettingsPageClose", lSettings);
		// Field names come from the button names with a leading underscore and SFX written as Sfx:
		// MusicOn binds _MusicOn, and SFXOff binds _SfxOff.
		foreach (string n in new[] { "MusicOn", "MusicOff", "SFXOn", "SFXOff" }) Bind("_" + n.Replace("SFX", "Sfx"), Button(n, lSettings).gameObject);
		Bind("_LeftCtrl", Button("LeftControls", lSettings));
		Bind("_RightCtrl", Button("RightControls", lSettings));

		Transform lGuns = Group("GunsPage", c, "_GunsPage");
		Button("GunsPageClose", lGuns);
		Transform lTabs = Group("GunBtns", lGuns, "_GunBtns");
		Bind("_Gun1Btn", Button("Gun1_Btn", lTabs).gameObject);
		Bind("_Gun2Btn", Button("Gun2_Btn", lTabs).gameObject);
		// Both gun holders get the same M24_Gun node and an equip button, whose label is bound as
		// _Gun1Text or _Gun2Text.
		for (int g = 1; g <= 2; g++)
		{
			Transform lHolder = Group("Gun" + g + "Holder", lGuns, "_Gun" + g + "Holder");
			Build.Node("M24_Gun", lHolder);
			Label("Gun" + g + "Text", Button("EquipGun" + g, lHolder).transform, "_Gun" + g + "Text");
		}
		Label("TrailLeftText", lGuns, "_TrailLeftText", "TRIAL: 1 MISSION");
		Transform lPurchase = Group("PurchasePanel", lGuns, "_PurchasePanel");
		foreach (string n in new[] { "Gun2Purchase", "Gun2TrailBuy", "Gun2TrailWatchVideo", "PurchasePopUpClose" }) Button(n, lPurchase);

		Transform lProgress = Group("ProgressBg", c, "_ProgressBg");
		Bind("_ProgressLine", Group("ProgressLine", lProgress));
		Bind("_ProgressBar", Build.Ui("ProgressBar", lProgress, typeof(Image)).GetComponent<Image>());
		Label("ObjectiveOnLoad", lProgress, "_TextObjectiveOnLoad");
		// The progress group is built in full but starts hidden.
		lProgress.gameObject.SetActive(false);

		GameObject lCoinFlight = Build.Ui("CoinAnimator", Group("CoinAnimation", c), typeof(Image), typeof(CoinAnimatios));
		// The height curve rises from 0 at the start to 1 halfway through and falls back to 0 at
		// the end.
		Build.Set(lCoinFlight.GetComponent<CoinAnimatios>(), "_CurveY", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)));
		Build.Set(lCoinFlight.GetComponent<CoinAnimatios>(), "_AnimationSpeed", 1.5f);
		lCoinFlight.SetActive(false);
		Bind("_CoinAnimator", lCoinFlight);

		// After the screen, so that its first start's saved data is there when the sound wakes.
		GameObject lCamera = Build.Node("Main Camera", null, typeof(Camera), typeof(AudioSource));
		lCamera.tag = "MainCamera";
		SoundHandler lSound = Build.Node("SoundHandler", null, typeof(AudioSource)).AddComponent<SoundHandler>();
		lSound._BgSounds = Build.Clips("Menutune", "SniperTune");
		lSound._AudioClip = Build.Clips("ButtonClick");
		Build.Node("GunHandler", null, typeof(GunHandler));
		EventSystem lEvents = Build.Node("EventSystem", null, typeof(EventSystem)).GetComponent<EventSystem>();
		InGameTimeHandler lTime = Build.Node("InGameTimeHandler", null, typeof(InGameTimeHandler)).GetComponent<InGameTimeHandler>();
		// The timer and the screen share these same minute and second Text objects.
		lTime._MinutesText = lMinutes;
		lTime._SecondsText = lSeconds;
		Build.Set(lManager, "_EventSystem", lEvents);
		Build.Set(lManager, "_GUICamera", lCamera.GetComponent<Camera>());
		// The manager holds this single screen and also starts on it, so its Start has no other
		// screen to hide.
		Build.Set(lManager, "_Screens", new GUIItemsManager[] { lScreen });
		Build.Set(lManager, "_StartScreen", lScreen);

		// The command's closure keeps references to the built objects; once the screen has been
		// destroyed, Unity's null check on lScreen makes the command print nothing.
		Commands.ShowExtra = () =>
		{
			if (!lScreen) return;
			EngineHost.Print("energy: " + lEnergy.Count(e => e.activeSelf));
			EngineHost.Print("missions unlocked: " + lLevels.Count(b => !b.transform.GetChild(1).gameObject.activeSelf));
			// CurrentPage is printed 1-based, and the background's x shows where the parallax
			// layer stands between 0 and -640.
			EngineHost.Print("map page: " + (lSnap.CurrentPage + 1) + ", background at " + lBackground.GetComponent<RectTransform>().anchoredPosition.x.ToString("0"));
			EngineHost.Print("selected:" + string.Concat(lCanvas.GetComponentsInChildren<Button>()
				.Where(b => b.GetComponent<Image>().sprite == b.spriteState.pressedSprite).Select(b => " " + b.name)));
		};
	}
}
