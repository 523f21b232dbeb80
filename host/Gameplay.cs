// The gameplay scenes' common part: the handler, the player with the sniper camera and both guns,
// the GUI camera and screens (pre-play menu, gameplay, pause, game over), the ground and buildings
// the shots land on, and the level root holding one template per mission of the scene. The GUI
// sits far below the street (y -5000) so that no shot or touch ray crosses the other's colliders.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	static readonly Vector3 sGUI = new Vector3(0, -5000, 0);

	public static GameHandler Gameplay(string pScene, int pFirstMission, int pLevels)
	{
		GameObject lHandlerObject = Build.Node("00 Handler", null, typeof(AudioSource), typeof(GameHandler), typeof(EventHandler), typeof(ScreenManager),
			typeof(SoundHandler), typeof(ShootHandler), typeof(BulletAnimation), typeof(TargetEffect), typeof(TimeCountInLevel), typeof(HighlightEniemies));
		GameHandler h = lHandlerObject.GetComponent<GameHandler>();
		EventHandler lEvents = h._EventHandler = lHandlerObject.GetComponent<EventHandler>();
		lEvents._Handler = h;
		h._ScreenManager = lHandlerObject.GetComponent<ScreenManager>();
		h._ScreenManager._Handler = h;
		h._SoundHandler = lHandlerObject.GetComponent<SoundHandler>();
		h._SoundHandler._AudioClip = Build.Clips("ButtonClick", "SniperGunshot1", "GunReload", "zoomLens", "BullletTravel", "Friendly killed",
			"sniper vo -mission failed", "you have been spotted.", "Sniper radio commands-Good kill", "Sniper radio commands-Nice shot mission accomplished",
			"Sniper radio commands-Find the guy and take him out", "Sniper radio commands-Clear the area", "Sniper radio commands-Roger that");
		h._SoundHandler._BgSounds = Build.Clips("Menutune", "SniperTune");

		Camera lGUICamera = Build.Node("00 GUICamera", null, typeof(Camera)).GetComponent<Camera>();
		lGUICamera.transform.position = sGUI + new Vector3(0, 0, -100);
		lGUICamera.orthographic = true;
		lGUICamera.orthographicSize = 360;
		lGUICamera.depth = 10;
		EventSystem lEventSystem = Build.Node("EventSystem", null, typeof(EventSystem)).GetComponent<EventSystem>();

		GUIMenu lMenu = GameplayCanvas<GUIMenu>("GUIMenuCanvas");
		Build.Button("Play", lMenu.transform);
		GUIGamePlay p = h._GUIGamePlay = GamePlayScreen(h, lGUICamera);

		PauseAndGameOverScreens(null, h, out h._GUIPause, out h._GUIGameOver);
		h._GUIPause.transform.position = h._GUIGameOver.transform.position = sGUI;
		Build.Set(h._ScreenManager, "_EventSystem", lEventSystem);
		Build.Set(h._ScreenManager, "_GUICamera", lGUICamera);
		Build.Set(h._ScreenManager, "_Screens", new GUIItemsManager[] { lMenu, p, h._GUIPause, h._GUIGameOver });
		Build.Set(h._ScreenManager, "_StartScreen", lMenu);

		// After the GUI (objects update in building order), so that the slider hands its finger to
		// PlayerControl.SetAvoidFingureID before the aim takes it.
		GameObject lPlayer = Build.Node("Player", null, typeof(PlayerControl), typeof(PlayerAnimation));
		lPlayer.transform.position = new Vector3(0, 20, 0);
		lPlayer.transform.eulerAngles = new Vector3(10, 0, 0);
		Transform lCamParent = Build.Node("PlayerCamParent", lPlayer.transform).transform;
		GameObject lCamObject = Build.Node("SniperCamera", lCamParent, typeof(Camera), typeof(AudioSource));
		lCamObject.tag = "MainCamera";
		Camera lCamera = lCamObject.GetComponent<Camera>();
		lCamera.fieldOfView = 40;
		GameObject lGun1 = Gun("SniperGun", lPlayer.transform), lGun2 = Gun("M24_Gun", lPlayer.transform);

		BoxCollider lGround = Build.Node("Ground", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
		lGround.center = new Vector3(0, -0.5f, 150);
		lGround.size = new Vector3(1000, 1, 700);
		BoxCollider lBuildings = Build.Node("Buildings", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
		lBuildings.center = new Vector3(0, 200, 260);
		lBuildings.size = new Vector3(1000, 400, 10);
		GameObject lHit = Build.Node("BulletHitEffect"), lDust = Build.Node("BulletDustEffect");
		lHit.SetActive(false);
		lDust.SetActive(false);

		CityLevelHandler lLevels = h._CityLevelHandler = Build.Node("CityLevelHandler", null, typeof(CityLevelHandler)).GetComponent<CityLevelHandler>();
		lLevels.gameObject.SetActive(false);
		lLevels._Handler = h;
		lLevels._BasePlayer = lPlayer.transform;
		lLevels._BulletRayHandler = Enumerable.Range(1, 8).Select(i => Build.Node("BulletRay" + i, lLevels.transform, typeof(BulletRayHandler)).GetComponent<BulletRayHandler>()).ToArray();
		Build.Set(lLevels, "_Levels", Enumerable.Range(pFirstMission, pLevels).Select(m => Missions.Level(m, lLevels.transform)).ToArray());
		Build.Set(lLevels, "_NextScene", pScene == "BrokenCity" ? "IraqFlats" : "");

		h._PlayerControl = lPlayer.GetComponent<PlayerControl>();
		Build.Set(Build.Set(h._PlayerControl, "_Handler", h), "_PlayerCamera", lCamera);
		h._PlayerControl.mfTouchSensitivity = 1;
		PlayerAnimation a = h._PlayerAnimation = lPlayer.GetComponent<PlayerAnimation>();
		a._SniperGun = lGun1;
		a._M24Gun = lGun2;
		foreach (var (f, v) in new (string, object)[] { ("_Handler", h), ("_Gun", lGun1.transform), ("_PlayerAnimation", lGun1.GetComponent<Animation>()),
			("mvAimTargetPos", new Vector3(0, -0.03f, 0.2f)), ("_AimAniSpeed", 4f), ("_TargetPoint", p._TargetPoint), ("_TargetAim", p._TargetAim),
			("_TargetSlider", p._Slider), ("_SniperCamera", lCamera) })
			Build.Set(a, f, v);
		h._ShootHandler = lHandlerObject.GetComponent<ShootHandler>();
		Build.Set(Build.Set(h._ShootHandler, "_Handler", h), "_SniperCamera", lCamera);
		h._ShootHandler._BulletPartical = lHit;
		h._ShootHandler._BulletDustEffect = lDust;
		h._BulletAnimation = lHandlerObject.GetComponent<BulletAnimation>();
		Transform lBullet = Build.Node("Bullet", lHandlerObject.transform).transform;
		Transform lBulletCam = Build.Node("BulletCamParent", lBullet).transform;
		lBulletCam.localPosition = new Vector3(0, 0.3f, -1.5f);
		lBullet.gameObject.SetActive(false);
		Build.Set(Build.Set(h._BulletAnimation, "_Handler", h), "_Bullet", lBullet);
		h._TargetEffect = lHandlerObject.GetComponent<TargetEffect>();
		h._HighlightEniemies = lHandlerObject.GetComponent<HighlightEniemies>();
		h._HighlightEniemies._Enverioment = new[] { new Material() };
		h._HighlightEniemies._EnveriomentTarnsp = new[] { new Material() };
		h._HighlightEniemies._Characters = new[] { new Material() };
		h._HighlightEniemies._TimeDelay = 5;
		Build.Set(h._HighlightEniemies, "_EnveriomentColour", new Color(0.3f, 0.3f, 0.3f, 1));
		Build.Set(h._HighlightEniemies, "_PlayerColour", new Color(1, 0, 0, 1));
		Build.Set(h._HighlightEniemies, "_ResetColor", Color.white);

		Build.Set(Build.Set(lEvents, "_PlayerCamParent", lCamParent), "_BulletCamParent", lBulletCam);
		lEvents._GUICamera = lGUICamera.gameObject;
		lEvents._PlayerCamera = lCamObject;
		lEvents._BulletCamera = lBulletCam.gameObject;
		lEvents._Player = lPlayer;
		lEvents._Gun = lGun1;
		lEvents._SniperCamera = lCamera;
		lEvents._ObjectsToStart = new[] { lLevels.gameObject };
		lEvents._ObjectsToStop = new GameObject[0];

		Commands.ShowExtra = () => ShowGameplay(h, lGUICamera);
		return h;
	}

	/// The gameplay screen: crosshair and scope overlay, shoot and ammo buttons, zoom slider and
	/// arrows, kills, timer, life bar, blood, hit marker, mission briefing and wind meter.
	static GUIGamePlay GamePlayScreen(GameHandler h, Camera pGUICamera)
	{
		GUIGamePlay p = GameplayCanvas<GUIGamePlay>("GUIGamePlayCanvas");
		Transform c = p.transform;
		BloodEffectOnScreen lBlood = h._BloodEffectOnScreen = Build.Ui("BloodSplash", c, typeof(Image), typeof(BloodEffectOnScreen)).GetComponent<BloodEffectOnScreen>();
		Build.Set(lBlood, "_SpeedToReduce", 0.5f);
		lBlood.GetComponent<Image>().color = new Color(1, 0, 0, 0);
		p._TargetPoint = Build.Ui("CrossHair", c, typeof(Image));
		p._TargetAim = Build.Ui("ScopeOverlay", c, typeof(Image));
		p._TargetAim.SetActive(false);
		GameObject lMarker = Build.Ui("HitMarker", c, typeof(Image));
		lMarker.SetActive(false);
		Build.Set(h.GetComponent<TargetEffect>(), "_Marker", lMarker);

		GUIItemButton lShoot = At(Build.Button("Shoot", c), 520, -230);
		p._AmmoGun1 = Ammo("AmmoGun1", c, 2);
		p._AmmoGun2 = Ammo("AmmoGun2", c, 5);
		BulletCount lCount = h._BulletCountGUI = p._AmmoGun1.AddComponent<BulletCount>();
		lCount._Bullets = Enumerable.Range(0, 2).Select(i => p._AmmoGun1.transform.GetChild(i).gameObject).ToArray();
		lCount._BulletCount = p._AmmoGun1.transform.Find("BulletCount").GetComponent<Text>();
		GUIItemButton lAim = At(Build.Button("AimTarget", c), 520, 50), lPause = At(Build.Button("Pause", c), 580, 310), lSpotter = At(Build.Button("Spooter", c), -580, 310);
		p._GuiButtons = new[] { lShoot, lAim, lPause, lSpotter }.Select(b => b.GetComponent<Button>()).Concat(new[] { p._AmmoGun1, p._AmmoGun2 }.Select(g => g.GetComponent<Button>())).ToArray();

		p._Slider = At(Build.Ui("ZoomSlider", c).transform, 76, 0).gameObject;
		Build.Ui("SliderBar", p._Slider.transform, typeof(Image));
		GUISlider lSlider = h._Slider = Build.Node("Slider", p._Slider.transform, typeof(SpriteRenderer), typeof(BoxCollider), typeof(GUISlider)).GetComponent<GUISlider>();
		lSlider.transform.localPosition = new Vector3(0, -150, 0);
		lSlider.GetComponent<BoxCollider>().size = new Vector3(80, 60, 10);
		lSlider._GUIItemsManager = p;
		Build.Set(lSlider, "GuiCamera", pGUICamera);
		Build.Set(lSlider, "_Handler", h);
		Build.Set(lSlider, "_Normal", new Sprite("Slider"));
		Build.Set(lSlider, "_Selected", new Sprite("Slider selected"));
		Build.Set(lSlider, "SelectDirForSlide", 1);
		Build.Set(lSlider, "MinLocalPos", -150f);
		Build.Set(lSlider, "MaxLocalPos", 150f);
		p._LeftControls = Arrows("LeftControls", c, -520);
		p._RightControls = Arrows("RightControls", c, 330);

		h._EventHandler._EnimesKilled = At(Build.Text("EnemiesKilled", c, "0"), -20, 320);
		h._EventHandler._TotalEnemies = At(Build.Text("TotalEnemies", c, "/0"), 20, 320);
		Text lTime = At(Build.Text("TimeCount", c), 0, 280);
		lTime.gameObject.SetActive(false);
		h._TimeCountInLevel = h.GetComponent<TimeCountInLevel>();
		Build.Set(Build.Set(h._TimeCountInLevel, "_Handler", h), "_TimeText", lTime);
		GameObject lLifeBase = At(Build.Ui("LifeBarBase", c, typeof(Image)).transform, -400, 320).gameObject;
		lLifeBase.SetActive(false);
		h._LifeBar = Build.Ui("LifeBar", Build.Ui("LifeBarFrame", lLifeBase.transform).transform, typeof(Image), typeof(LifeBar)).GetComponent<LifeBar>();
		Build.Set(Build.Set(Build.Set(h._LifeBar, "_Handler", h), "_Base", lLifeBase), "_Bar", h._LifeBar.GetComponent<Image>());

		p._MissionInfoPage = Build.Ui("MissionInfo", c);
		p._MissionNo = Build.Text("MissionNo", p._MissionInfoPage.transform);
		p._ObjectiveText = Build.Text("Objective", p._MissionInfoPage.transform);
		Build.Button("OK", p._MissionInfoPage.transform);
		p._MissionInfoPage.SetActive(false);
		WindMeter lWind = p.gameObject.AddComponent<WindMeter>();
		Build.Set(lWind, "_WindFan", Build.Node("WindFan", c, typeof(WindFan)).GetComponent<WindFan>());
		Build.Set(lWind, "_WindDirection", Build.Node("WindDirection", c, typeof(WindDirection)).GetComponent<WindDirection>());
		Build.Set(lWind, "_WindSpeedText", Build.Node("WindSpeed", c, typeof(TextMesh)).GetComponent<TextMesh>());
		foreach (string w in new[] { "WindFan", "WindDirection", "WindSpeed" }) c.Find(w).gameObject.SetActive(false);
		h._EnemiesArrowHandler = Build.Ui("EnemiesArrow", c, typeof(EnemiesArrowHandler)).GetComponent<EnemiesArrowHandler>();
		Build.Set(p, "_Handler", h);
		Build.Set(p, "_GUIScaleTransition", new GUIScaleTransition[0]);
		p._GUICamera = pGUICamera;
		p.gameObject.SetActive(false);
		return p;
	}

	static T GameplayCanvas<T>(string pName) where T : GUIItemsManager
	{
		GameObject g = Build.Ui(pName, null, typeof(Canvas));
		g.transform.position = sGUI;
		return g.AddComponent<T>();
	}

	static T At<T>(T pItem, float pX, float pY) where T : Component
	{
		pItem.transform.localPosition = new Vector3(pX, pY, 0);
		return pItem;
	}

	/// A rifle: child 1 (gun 1) or 2 (gun 2) of the player, with its shot and bolt clips.
	static GameObject Gun(string pName, Transform pPlayer)
	{
		GameObject g = Build.Node(pName, pPlayer, typeof(Animation));
		g.transform.localPosition = new Vector3(0.0951f, -0.0405f, 0.401f);
		g.GetComponent<Animation>().AddClip("Shoot", 0.5f, false);
		g.GetComponent<Animation>().AddClip("Bolt", 1f, false);
		return g;
	}

	/// A gun's ammo button: its first children are the bullet icons, then the count.
	static GameObject Ammo(string pName, Transform pCanvas, int pBullets)
	{
		GameObject g = At(Build.Button(pName, pCanvas), 520, -90).gameObject;
		for (int i = 0; i < pBullets; i++) At(Build.Ui("Bullet" + (i + 1), g.transform, typeof(Image)).transform, i * 16 - 32, 0);
		At(Build.Text("BulletCount", g.transform, pBullets.ToString()), 0, -40);
		return g;
	}

	static GameObject Arrows(string pName, Transform pCanvas, float pX)
	{
		GameObject g = At(Build.Ui(pName, pCanvas).transform, pX, -230).gameObject;
		At(Build.Button("LeftArrow", g.transform), -60, 0);
		At(Build.Button("RightArrow", g.transform), 60, 0);
		return g;
	}

	static string F(float pValue, string pFormat = "0.000") { return pValue.ToString(pFormat, CultureInfo.InvariantCulture); }
	static float Signed(float pAngle) { return pAngle > 180 ? pAngle - 360 : pAngle; }

	/// The aim, each living soldier (viewport point of body and head, clip, whether he faces the
	/// player) and civilian in the scope, the touch controls' screen points, the kills and what the
	/// HUD flashes.
	static void ShowGameplay(GameHandler h, Camera pGUICamera)
	{
		if (h == null) return;
		Camera lCamera = h._EventHandler._SniperCamera;
		Vector3 lAngles = h._PlayerControl.transform.localEulerAngles;
		EngineHost.Print("aim: FOV " + F(lCamera.fieldOfView, "0.0") + ", yaw " + F(Signed(lAngles.y), "0.00") + ", pitch " + F(Signed(lAngles.x), "0.00")
			+ (h._GUIGamePlay._TargetAim.activeInHierarchy ? ", scope" : ""));
		FieldInfo lCivilianDead = typeof(NavCivilienMovement).GetField("mbIsDead", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (Component s in h._CityLevelHandler.GetComponentsInChildren<SoldierAnimation>().Where(s => !s.GetIsDead()).Cast<Component>()
			.Concat(h._CityLevelHandler.GetComponentsInChildren<NavCivilienMovement>().Where(c => !(bool)lCivilianDead.GetValue(c))))
		{
			Transform lHeadPart = s.transform.Find("Head");
			Vector3 lBody = lCamera.WorldToViewportPoint(s.transform.Find("Body").position), lHead = lHeadPart != null ? lCamera.WorldToViewportPoint(lHeadPart.position) : lBody;
			if (lBody.z <= 0 || lBody.x < 0 || lBody.x > 1 || lBody.y < 0 || lBody.y > 1) continue;
			EngineHost.Print("target " + s.name + (s.GetComponentInChildren<HitId>()._IsYourSolider ? " (own)" : "") + ": " + F(lBody.x) + " " + F(lBody.y)
				+ (lHeadPart != null ? " head " + F(lHead.x) + " " + F(lHead.y) : "")
				+ " " + s.GetComponent<Animation>().clipName
				+ (Vector3.Dot(s.transform.forward, (h._PlayerControl.transform.position - s.transform.position).normalized) > 0.999f ? " facing you" : ""));
		}
		foreach (Transform t in h._GUIGamePlay.GetComponentsInChildren<GUIItemButton>().Select(b => b.transform).Concat(h._GUIGamePlay.GetComponentsInChildren<GUISlider>().Select(s => s.transform)))
		{
			Vector3 lPoint = pGUICamera.WorldToScreenPoint(t.position);
			EngineHost.Print("control " + t.name + ": " + F(lPoint.x, "0") + " " + F(lPoint.y, "0"));
		}
		EventHandler e = h._EventHandler;
		if (e.miTotalEnimesLevel > 0) EngineHost.Print("kills: " + e.miEnemiesDeadCount + "/" + e.miTotalEnimesLevel + ", head shots: " + h._ShootHandler.GetTotalHeadShot());
		if (h._isBulletAnimating) EngineHost.Print("bullet time");
		if (h._GUIGamePlay.transform.Find("HitMarker").gameObject.activeInHierarchy) EngineHost.Print("hit marker");
		if (h._HighlightEniemies._Characters[0].shader != null && h._HighlightEniemies._Characters[0].shader.name == "Custom/Highlight") EngineHost.Print("spotter: enemies highlighted");
		float lBlood = h._BloodEffectOnScreen.GetComponent<Image>().color.a;
		if (lBlood > 0 && h._BloodEffectOnScreen.gameObject.activeInHierarchy) EngineHost.Print("blood on screen: " + F(lBlood, "0.00"));
	}
}
