/*
 * Tests each hand-built component on its own. Fresh resets the engine host, points PlayerPrefs at
 * a temp file holding the given prefs text and returns an inactive root. Components are added
 * under that root, their fields are filled through chained Build.Set calls, and one
 * SetActive(true) then wakes them together. Time moves on through EngineHost.Step and Run, and
 * results are read back from transforms, colours, light and mesh state, PlayerPrefs and the host's
 * printed output. The gun test instead starts a real scene twice through Play.Run, and every test
 * ends by asserting that EngineHost.Errors is empty.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

/// Jobs 30-34: the components that no flow drives, built under an inactive root and woken as a scene
/// load wakes them.
public class ComponentTests
{
	/// <summary>
	/// Each call writes a new temp prefs file before PlayerPrefs.Reload, so the test reads only
	/// pPrefs, given one entry per line as in "int MapPage = 1".
	/// </summary>
	static GameObject Fresh(string pPrefs = "")
	{
		EngineHost.Reset();
		EngineHost.Out = new StringWriter();
		PlayerPrefs.Path = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.Path, pPrefs);
		PlayerPrefs.Reload();
		GameObject lRoot = Build.Node("Scene");
		// The root stays inactive so the components added under it do not wake while the test is
		// still setting their fields.
		lRoot.SetActive(false);
		return lRoot;
	}

	/// <summary>
	/// Compares by distance with a 0.01 tolerance, since the values come out of stepped frames and
	/// float maths; on failure the message prints both vectors.
	/// </summary>
	static void Near(Vector3 pExpected, Vector3 pActual) { Assert.True(Vector3.Distance(pExpected, pActual) < 0.01f, pExpected + " != " + pActual); }

	/// <summary>
	/// The curve runs from (0, 0) to (1, pEnd), so on [0, 1] it gives pEnd times its time:
	/// Line(100) gives 50 at 0.5.
	/// </summary>
	static AnimationCurve Line(float pEnd) { return AnimationCurve.Linear(0, 0, 1, pEnd); }

	/// <summary>
	/// Creates a UI node named pName under the root, with the pOthers component types on it, then
	/// adds T and returns that component.
	/// </summary>
	static T Add<T>(GameObject pRoot, string pName, params System.Type[] pOthers) where T : Component
	{
		return Build.Ui(pName, pRoot.transform, pOthers).AddComponent<T>();
	}

	[Fact]
	public void UiMotionFollowsItsCurvesAndEnds()
	{
		GameObject s = Fresh();
		GUIScaleAnimation lPulse = Add<GUIScaleAnimation>(s, "Pulse");
		// Build.Set returns its target, so the calls nest to set several fields on one component;
		// the pulse's curve runs from 1 to 2, which shows below as a scale of 1 + t.
		Build.Set(Build.Set(lPulse, "_Curve", AnimationCurve.Linear(0, 1, 1, 2)), "_Speed", 1f);
		AnimationWithCurves lMove = Add<AnimationWithCurves>(s, "Move");
		lMove.transform.position = new Vector3(1, 0, 0);
		lMove._Xcurve = lMove._Ycurve = Line(1); lMove._Zcurve = Line(0);
		AnimationWithCurves_FT lTurn = Add<AnimationWithCurves_FT>(s, "Turn");
		lTurn.transform.eulerAngles = new Vector3(0, 90, 0);
		lTurn._ModifyProperty = eProperty.Rotation;
		lTurn._Xcurve = lTurn._Ycurve = Line(0); lTurn._Zcurve = Line(100);
		AnimationWithCurves_UI lFill = Add<AnimationWithCurves_UI>(s, "Fill", typeof(Image));
		lFill.GetComponent<Image>().fillAmount = 0.5f;
		lFill._ModifyProperty = eProperty_UI.FillAmount; lFill._Xcurve = Line(0.5f); lFill.mfSpeed = 1;
		Image lBg = Add<Image>(s, "Bg");
		lBg.color = new Color(1, 1, 1, 0.2f);
		Build.Set(Build.Set(lBg.gameObject.AddComponent<PlayerBGGlowEffect>(), "_Curve", Line(0.5f)), "_Speed", 1f);
		GlowAnimation lGlow = Add<GlowAnimation>(s, "Glow", typeof(Image));
		lGlow.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
		Build.Set(Build.Set(Build.Set(lGlow, "Speed", 1f), "FadeSpeed", 2f), "End_Pos", new Vector3(10, 0, 0));
		Build.Set(lGlow, "Glow_type", 1);
		Image lBtn = Add<Image>(s, "FadeButton");
		ButtonFade lFade = Build.Node("Fade", lBtn.transform, typeof(ButtonFade)).GetComponent<ButtonFade>();
		MeshRenderer lMesh = Build.Node("Blink", s.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		lMesh.gameObject.AddComponent<GUIBlinkEffect>()._BlinkDelay = 1;
		lMesh.GetComponent<GUIBlinkEffect>()._BlinkContinueDelay = 0.1f;
		Light lLight = Build.Node("Lamp", s.transform, typeof(Light)).GetComponent<Light>();
		lLight.intensity = 0.5f;
		Build.Set(Build.Set(Build.Set(Build.Set(lLight.gameObject.AddComponent<GUIlightBlink>(), "_MinIntensity", 0.2f), "_MaxIntensity", 1f), "_Curve", Line(1)), "_Speed", 1f);
		s.SetActive(true);
		EngineHost.Step();
		lFade.ImageState(0);
		EngineHost.Run(0.1f);
		// 0.1 seconds in, the glow has reached x 7 and its image alpha has risen from the 0.3 set
		// above to 1.
		Assert.Equal(7, lGlow.transform.localPosition.x, 3);
		Assert.Equal(1, lGlow.GetComponent<Image>().color.a, 3);
		EngineHost.Run(0.4f);
		// The later checks are written against the clock t itself rather than a fixed time.
		float t = Time.time;
		Assert.Equal(1 + t, lPulse.transform.localScale.x, 3);
		Near(new Vector3(1 + t, t, 0), lMove.transform.position);
		// The turn keeps the 90 degree yaw it was given, its z angle follows the Line(100) curve,
		// and its Line(0) x curve holds x at 0.
		Near(new Vector3(0, 90, 60), lTurn.transform.eulerAngles);
		Assert.Equal(0.75f, lFill.GetComponent<Image>().fillAmount, 2);
		Assert.Equal(0.2f + t / 2, lBg.color.a, 3);
		// ImageState(0) has filled the button image; ImageState(1) below empties it within half a
		// second.
		Assert.True(lBtn.fillAmount > 0.999f);
		lFade.ImageState(1);
		EngineHost.Run(0.5f);
		Assert.True(lBtn.fillAmount < 0.001f);
		// Once finished, the glow object is inactive with alpha 0; switching it on again puts it
		// back at local zero with full alpha.
		Assert.False(lGlow.gameObject.activeSelf);
		Assert.Equal(0, lGlow.GetComponent<Image>().color.a);
		lGlow.gameObject.SetActive(true);
		Near(Vector3.zero, lGlow.transform.localPosition);
		Assert.Equal(1, lGlow.GetComponent<Image>().color.a);
		// Steps frame by frame up to time pUntil and reports whether the blinking mesh was
		// disabled on any of those frames.
		System.Func<float, bool> Flickers = pUntil =>
		{
			bool lOff = false;
			while (Time.time < pUntil) { EngineHost.Step(); lOff |= !lMesh.enabled; }
			return lOff;
		};
		// The first call only runs the clock past 1.1, so the next call checks just the span from
		// 1.1 to 1.95, where no blink may happen, and the one after it expects a blink before 3.
		Flickers(1.1f);
		Assert.False(Flickers(1.95f));
		Assert.True(Flickers(3));
		// The light keeps the 0.5 set above until 3 seconds, reads 1.2 at 5.5 and reads 1 by 9.
		Assert.Equal(0.5f, lLight.intensity);
		Flickers(5.5f);
		Assert.Equal(1.2f, lLight.intensity, 3);
		Flickers(9);
		Assert.Equal(1, lLight.intensity);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ScrollSnapSnapsTurnsSavesAndMovesTheItem()
	{
		// MapPage 1 in the prefs makes the snap start on the middle one of its three pages, as the
		// first Turn(0) checks.
		GameObject s = Fresh("int MapPage = 1");
		HorizontalScrollSnap lSnap = Build.Ui("Map", s.transform, typeof(HorizontalScrollSnap)).GetComponent<HorizontalScrollSnap>();
		Transform lContent = Build.Ui("Content", lSnap.transform).transform;
		Transform lDots = Build.Node("Paging", s.transform, typeof(PagingDelegate)).transform;
		// Three pages go under the content and three Toggle dots under the paging object, one dot
		// per page.
		for (int i = 0; i < 3; i++) { Build.Ui("Page" + i, lContent); Build.Ui("Dot" + i, lDots, typeof(Toggle)); }
		RectTransform lRect = (RectTransform)lContent;
		// A left pivot, full-stretch anchors and a zero sizeDelta make the content exactly as
		// large as the Map rect, since its size is the parent's size times (1 - 0) plus zero.
		lRect.pivot = new Vector2(0, 0.5f);
		lRect.anchorMin = Vector2.zero;
		lRect.anchorMax = Vector2.one;
		lRect.sizeDelta = Vector2.zero;
		lSnap.GetComponent<ScrollRect>().content = lRect;
		lSnap._PlayerPrefString = "MapPage";
		lSnap.PagingDelegate = lDots.GetComponent<PagingDelegate>();
		RectTransform lItem = Build.Ui("Parallax", s.transform, typeof(CustomScrollItem)).GetComponent<RectTransform>();
		// With _EndPos x -200 over three pages, the item should sit at x 0, -100 and -200 on pages
		// 0, 1 and 2, which Turn checks to within 1.
		Build.Set(lItem.GetComponent<CustomScrollItem>(), "_EndPos", new Vector2(-200, 0));
		lSnap._ScrollItems = new[] { lItem.GetComponent<CustomScrollItem>() };
		s.SetActive(true);
		// Moves one page left for a negative d, one page right for a positive d, or stays put for
		// 0. It then waits a second for the snap and checks that the saved MapPage, the single
		// Toggle that is on and the item's x all match CurrentPage. It returns the content's x.
		System.Func<int, float> Turn = d =>
		{
			if (d < 0) lSnap.FindSelectableOnLeft(); else if (d > 0) lSnap.FindSelectableOnRight();
			EngineHost.Run(1);
			Assert.Equal(lSnap.CurrentPage, PlayerPrefs.GetInt("MapPage"));
			Assert.Equal(lSnap.CurrentPage, Enumerable.Range(0, 3).Single(i => lDots.GetChild(i).GetComponent<Toggle>().isOn));
			Assert.InRange(lItem.anchoredPosition.x, -100 * lSnap.CurrentPage - 1, -100 * lSnap.CurrentPage + 1);
			return lContent.localPosition.x;
		};
		float lP1 = Turn(0);
		Assert.Equal(1, lSnap.CurrentPage);
		float lP0 = Turn(-1);
		// Three turns right from page 0 end on page 2, because the third finds no further page and
		// stays there.
		Turn(1); Turn(1);
		float lP2 = Turn(1);
		Assert.Equal(2, lSnap.CurrentPage);
		// Each later page moves the content further left, so page 0 has the largest x.
		Assert.True(lP0 > lP1 && lP1 > lP2);
		// lP1 - lP2 is one page width and is positive. A drag right of 40 percent of it is too
		// little and snaps back to page 2, while 60 percent lands on page 1.
		EventSystem.ExecuteDrag(lSnap.gameObject, (lP1 - lP2) * 0.4f);
		Assert.Equal(lP2, Turn(0), 1);
		EventSystem.ExecuteDrag(lSnap.gameObject, (lP1 - lP2) * 0.6f);
		Assert.Equal(lP1, Turn(0), 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WindMeterPicksAWindThatNeedleFanAndTextFollow()
	{
		GameObject s = Fresh();
		WindMeter lMeter = Build.Node("Wind", s.transform, typeof(WindMeter)).GetComponent<WindMeter>();
		WindFan lFan = Build.Node("Fan", lMeter.transform, typeof(WindFan)).GetComponent<WindFan>();
		WindDirection lNeedle = Build.Node("Needle", lMeter.transform, typeof(WindDirection)).GetComponent<WindDirection>();
		TextMesh lText = Build.Node("Speed", lMeter.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		Build.Set(Build.Set(Build.Set(lMeter, "_WindDirection", lNeedle), "_WindFan", lFan), "_WindSpeedText", lText);
		s.SetActive(true);
		EngineHost.Step();
		// lSides gets bit 1 for a wind with positive x and bit 2 otherwise. The loop stops once
		// both bits are set or after 20 tries, and the final assert needs both.
		int lSides = 0;
		for (int i = 0; i < 20 && lSides != 3; i++)
		{
			// Each pass turns wind control on again and gives the needle, fan and text two seconds
			// to follow the wind it reports.
			lMeter.SetWindControl(true);
			EngineHost.Run(2);
			Vector2 lDir;
			float lSpeed;
			lMeter.GetWindDirectionSpeed(out lDir, out lSpeed);
			// The needle's z angle must lie 4.9 to 10.1 degrees from the wind's angle, which is
			// taken from Atan2 of the wind's y and x.
			Assert.InRange(Mathf.DeltaAngle(Mathf.Atan2(lDir.y, lDir.x) * Mathf.Rad2Deg, lNeedle.transform.eulerAngles.z), 4.9f, 10.1f);
			// The shown speed may be up to about 0.2 off the real one in either direction.
			Assert.InRange(float.Parse(lText.text) - lSpeed, -0.21f, 0.2f);
			float lZ = lFan.transform.eulerAngles.z;
			EngineHost.Step();
			// Over one more frame, the fan's z angle grows exactly when the wind's x is zero or
			// negative and shrinks when it is positive.
			Assert.Equal(lDir.x <= 0, Mathf.DeltaAngle(lZ, lFan.transform.eulerAngles.z) > 0);
			lSides |= lDir.x > 0 ? 1 : 2;
		}
		Assert.Equal(3, lSides);
		// Turning wind control off deactivates the fan, the needle and the text.
		lMeter.SetWindControl(false);
		Assert.False(lFan.gameObject.activeSelf || lNeedle.gameObject.activeSelf || lText.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void GunStatsStartOnceAddUpAndAreSaved()
	{
		int[] lStats = new int[6];
		// Starts the LevelSelection scene with the given prefs text and reads the six gun stats of
		// the GunHandler found there into lStats.
		System.Func<string, GunHandler> Launch = pPrefs =>
		{
			Play.Run("LevelSelection", pPrefs);
			GunHandler lNew = Object.FindObjectOfType<GunHandler>();
			lNew.GetGunPropertires(out lStats[0], out lStats[1], out lStats[2], out lStats[3], out lStats[4], out lStats[5]);
			return lNew;
		};
		GunHandler lGun = Launch("int IsInitTutorial = 1");
		// These are the defaults on a first start, when only IsInitTutorial is set.
		Assert.Equal(new[] { 50, 0, 2, 2, 2, 1 }, lStats);
		lGun.SetGunPropertires(GunProperites.Damage, 10);
		// Together the two calls take the stats from 50, 0, 2, 2, 2, 1 to 60, 5, 3, 2, 2, 3, as
		// the relaunch shows; the GunClipSize pref already reads 3 before Save.
		lGun.SetGunUpdate(0, 5, 1, 0, 0, 2);
		Assert.Equal(3, PlayerPrefs.GetInt("GunClipSize"));
		PlayerPrefs.Save();
		// Relaunching from the saved file shows the stats are not reset to their defaults on a
		// later start.
		lGun = Launch(File.ReadAllText(PlayerPrefs.Path));
		Assert.Equal(new[] { 60, 5, 3, 2, 2, 3 }, lStats);
		// Read on its own, Stablity gives 5, the same value as the second stat after the relaunch.
		Assert.Equal(5, lGun.GetGunPropertires(GunProperites.Stablity));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SceneHelpersTurnFollowFaceAndAlert()
	{
		GameObject s = Fresh();
		// The camera starts at (0, 10, -10) with touch sensitivity 5, and by the end it is
		// expected to look along Euler (5, 20, 0).
		GameObject lCam = Build.Node("Main Camera", s.transform, typeof(Camera), typeof(CameraMovement));
		lCam.tag = "MainCamera";
		lCam.transform.position = new Vector3(0, 10, -10);
		lCam.GetComponent<CameraMovement>().mfTouchSensitivity = 5;
		RotateOnSwipe lSwipe = Build.Node("Turntable", s.transform, typeof(RotateOnSwipe)).GetComponent<RotateOnSwipe>();
		lSwipe.mfTouchSensitivity = 5;
		DoorExit lDoor = Build.Node("Door", s.transform, typeof(DoorExit)).GetComponent<DoorExit>();
		Build.Set(Build.Set(lDoor, "_TargetXpos", 5f), "_Speed", 2f);
		WalkAnimation lWalk = Build.Node("Walker", s.transform, typeof(WalkAnimation)).GetComponent<WalkAnimation>();
		lWalk.transform.position = new Vector3(3, 0, 0);
		// The walker starts at (3, 0, 0) with _Distance 4, _MoveZ and Line(1) curves, and it
		// should end at (3, 0, 4) facing back along -z.
		Build.Set(Build.Set(Build.Set(Build.Set(lWalk, "_CurveMove", Line(1)), "_CurveRotation", Line(1)), "_Distance", 4f), "_Speed", 1f);
		Build.Set(lWalk, "_MoveZ", true);
		Transform lTag = Build.Node("Tag", lWalk.transform, typeof(SoldierTag)).transform;
		lTag.localPosition = new Vector3(0, 2, 0);
		Transform lBar = Build.Node("Health", s.transform, typeof(HealthHandler)).transform;
		// The health bar follows the walker 3 units above it, so it should end at (3, 3, 4).
		Build.Set(Build.Set(lBar.GetComponent<HealthHandler>(), "_Character", lWalk.transform), "mvDistance", Vector3.up * 3);
		lookAt lSniper = Build.Node("Sniper", s.transform, typeof(lookAt)).GetComponent<lookAt>();
		Build.Set(lSniper, "_Target", lWalk.transform);
		HealthStatus lLife = Build.Node("Life", s.transform, typeof(HealthStatus)).GetComponent<HealthStatus>();
		lLife._HealthBar = Build.Node("LifeBar", s.transform, typeof(HealthBar)).GetComponent<HealthBar>();
		Build.Set(lLife._HealthBar, "_Base", lLife.gameObject);
		// With _LifeAbility 40, one SetOnFire leaves the bar's x scale at 0.6. Three leave it at 0
		// rather than the -0.2 that taking 0.4 for each hit would give.
		lLife._LifeAbility = 40;
		GameObject lMid = Build.Node("MidMap", s.transform);
		Build.Set(Build.Node("Map", s.transform).AddComponent<MidMapHandler>(), "_MidMapObjects", new[] { lMid });
		LevelHandler lPressed = Build.Ui("Mission7", s.transform, typeof(LevelHandler)).GetComponent<LevelHandler>();
		Build.Node("00 Handler", s.transform, typeof(GameHandler));
		Transform lCover = Build.Node("Cover", s.transform).transform;
		NavEnemyMovement[] lEnemies = new NavEnemyMovement[2];
		for (int i = 0; i < 2; i++)
		{
			lEnemies[i] = Build.Node("Enemy" + i, s.transform, typeof(NavMeshAgent), typeof(NavEnemyMovement)).GetComponent<NavEnemyMovement>();
			// Each enemy gets empty arrays for these three fields and the cover as its target.
			foreach (string f in new[] { "_NeighbourAlert", "_CivilienAlert", "_EnemyKillOnTurn" }) Build.Set(lEnemies[i], f, new Object[0]);
			Build.Set(lEnemies[i], "_Target", lCover);
		}
		// Only enemy 0 has a hide target when the first alert is raised.
		Build.Set(lEnemies[0], "_TargetHide", lCover);
		EnemiesAlert lAlert = Build.Node("Alert", s.transform).AddComponent<EnemiesAlert>();
		Build.Set(lAlert, "_NavEnemyMovement", lEnemies);
		s.SetActive(true);
		EngineHost.Run(0.5f);
		// Half a second after waking, MidMap is already hidden and the walker has not moved along
		// z.
		Assert.False(lMid.activeSelf);
		Assert.Equal(0, lWalk.transform.position.z);
		lWalk.SetWalkAnimation(true);
		EngineHost.Run(0.5f);
		Vector3 lSeen = lWalk.transform.position;
		// SetDead is called while the walker is at lSeen, and at the end the sniper still faces
		// that point rather than the walker's later place.
		lSniper.SetDead(true);
		lLife.SetOnFire();
		Assert.Equal(0.6f, lLife._HealthBar.transform.localScale.x, 3);
		lLife.SetOnFire(); lLife.SetOnFire();
		Assert.Equal(0, lLife._HealthBar.transform.localScale.x);
		// The finger moves by 200 in x and -50 in y. While isMainMenuBtnClicked is set the
		// turntable keeps facing forward; once the flag clears, it ends turned 10 degrees about y.
		EngineHost.Touch(0, TouchPhase.Began, new Vector2(100, 100));
		EngineHost.Touch(0, TouchPhase.Moved, new Vector2(300, 50));
		LevelHandler._Instance.isMainMenuBtnClicked = true;
		lSwipe.SetTargetPos(new Vector2(100, 0));
		EngineHost.Run(1);
		Near(Vector3.forward, lSwipe.transform.forward);
		LevelHandler._Instance.isMainMenuBtnClicked = false;
		EngineHost.Run(2);
		Near(Quaternion.Euler(0, 10, 0) * Vector3.forward, lSwipe.transform.forward);
		Near(Quaternion.Euler(5, 20, 0) * Vector3.forward, lCam.transform.forward);
		Near(new Vector3(5, 0, 0), lDoor.transform.localPosition);
		Near(new Vector3(3, 0, 4), lWalk.transform.position);
		Near(-Vector3.forward, lWalk.transform.forward);
		Near(new Vector3(3, 3, 4), lBar.position);
		// Both the bar and the soldier tag point from their own positions towards the camera.
		Near((lCam.transform.position - lBar.position).normalized, lBar.forward);
		Near((lCam.transform.position - lTag.position).normalized, lTag.forward);
		Near(lSeen.normalized, lSniper.transform.forward);
		// There is no hit name before the click; the click sent through the stub event system
		// makes it the pressed object's name.
		Assert.Null(lPressed.HitObjName());
		EventSystem.ExecuteClick(lPressed.gameObject);
		Assert.Equal("Mission7", lPressed.HitObjName());
		// The level still reads 1, and SetLevel stores its value in the CurrentLevel pref at once.
		Assert.Equal(1, LevelHandler._Instance.GetLevel());
		LevelHandler._Instance.SetLevel(7);
		Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
		// SetEnergyTime(5) gives a time about 300 seconds (5 minutes) from now, with 2 seconds of
		// slack below and 1 above.
		LevelHandler._Instance.SetEnergyTime(5);
		Assert.InRange((LevelHandler._Instance.GetEnergyTime() - System.DateTime.Now).TotalSeconds, 298, 301);
		// The second alert is raised after enemy 1 also gets a hide target, yet enemy 1 stays at
		// speed 3.5 while enemy 0 runs at 20.
		lAlert.SetAllSoliderAlert();
		Build.Set(lEnemies[1], "_TargetHide", lCover);
		lAlert.SetAllSoliderAlert();
		Assert.Equal(20, lEnemies[0].GetComponent<NavMeshAgent>().speed);
		Assert.Equal(3.5f, lEnemies[1].GetComponent<NavMeshAgent>().speed);
		// Escape makes the host print a line containing quit.
		EngineHost.KeyPress(KeyCode.Escape);
		Assert.Contains("quit", EngineHost.Out.ToString());
		Assert.Empty(EngineHost.Errors);
	}
}
