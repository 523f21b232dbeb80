/*
 * Builds the cardboard-style level menu. A ScreenManager and GameHandler are linked to each other,
 * and the shared menu camera is joined by a separate orthographic GUI camera. The
 * GuiLevelSelectionCardBoard screen gets a zooming monitor button holding a scaling mission panel,
 * plus exit and border buttons and two hidden bars, all set into its fields by name.
 * Commands.ShowExtra then reports the zoom, the scales of visible bars and where active touch
 * buttons land on screen.
 */
using System.Globalization;
using UnityEngine;

public static partial class Scenes
{
	public static void CardBoardLevelSelection()
	{
		GameObject lManagerObject = Build.Node("ScreenManager");
		ScreenManager lManager = lManagerObject.AddComponent<ScreenManager>();
		GameHandler lHandler = lManagerObject.AddComponent<GameHandler>();
		lHandler._ScreenManager = lManager;
		// The handler must be linked before LevelMenuCamera runs, since that method only hands the
		// SoundHandler to a manager whose _Handler is already set.
		lManager._Handler = lHandler;
		Camera lLevelCamera = LevelMenuCamera(lManager, "LevelCamera");
		Camera lGuiCamera = Build.Node("00 GUICamera").AddComponent<Camera>();
		lGuiCamera.orthographic = true;
		lGuiCamera.transform.localPosition = new Vector3(0, 0, -10);
		// ShowExtra also uses this camera to turn touch buttons into screen positions.
		Build.Set(lManager, "_GUICamera", lGuiCamera);

		GuiLevelSelectionCardBoard lScreen = Build.Node("GuiLevelSelectionCardBoard").AddComponent<GuiLevelSelectionCardBoard>();
		Transform t = lScreen.transform;
		GUIButton lMonitor = Build.SpriteButton("LevelSelectionMonitor", t, new Vector3(0, 0.5f, 0));
		// The collider is widened to 7 by 4 so taps anywhere on the monitor count.
		lMonitor.GetComponent<BoxCollider>().size = new Vector3(7, 4, 1);
		GuiZoomHighlight lZoom = lMonitor.gameObject.AddComponent<GuiZoomHighlight>();
		Build.Set(lZoom, "_Target", lMonitor.transform);
		Build.Set(lZoom, "_ZoomScaleMin", Vector3.one);
		// The monitor grows from 1 to 1.2 in x and y only; z stays 1.
		Build.Set(lZoom, "_ZoomScaleMax", new Vector3(1.2f, 1.2f, 1));
		Build.Set(lZoom, "_ZoomingSpeed", 4f);
		GameObject lPanel = Build.Node("MissionPanel", lMonitor.transform);
		GUIScaleTransition lTransition = lPanel.AddComponent<GUIScaleTransition>();
		Build.Set(lTransition, "_X", true);
		Build.Set(lTransition, "_Y", true);
		Build.Set(lTransition, "_TransistScale", new Vector3(0.01f, 0.01f, 1));
		Build.Set(lTransition, "_Speed", 2f);
		GameObject lExit = Build.SpriteButton("Exit", t, new Vector3(6.5f, -3.5f, 0)).gameObject;
		// The exit takes the last slot, and the loop fills the first four with mission buttons at
		// x = -2.4, -0.8, 0.8, 2.4, set at z -0.5 in front of the panel.
		GameObject[] lTouchButtons = { null, null, null, null, lExit };
		for (int i = 0; i < 4; i++)
			lTouchButtons[i] = Build.SpriteButton("AfganMission" + (i + 1), lPanel.transform, new Vector3(-2.4f + 1.6f * i, 0, -0.5f)).gameObject;
		foreach (GameObject g in lTouchButtons) g.AddComponent<GUIButtonMultiTouch>();
		GameObject lBorder = Build.SpriteButton("LevelBorder", t, new Vector3(0, -2.5f, 0)).gameObject;
		lBorder.GetComponent<BoxCollider>().size = new Vector3(7, 1, 1);

		GameObject lBar = Build.Node("LevelBar", t);
		lBar.transform.localPosition = new Vector3(0, 3.5f, 0);
		Transform lFill = Build.Node("LevelBarFill", lBar.transform).transform;
		ProgressBarContinuousMove lLevelBar = lBar.AddComponent<ProgressBarContinuousMove>();
		Build.Set(lLevelBar, "_Target", lFill);
		// The fill's x scale runs from 0 to 1, so the printed LevelBar value reads as a fraction.
		Build.Set(lLevelBar, "_ZoomScaleMin", new Vector3(0, 1, 1));
		Build.Set(lLevelBar, "_ZoomScaleMax", Vector3.one);
		Build.Set(lLevelBar, "_ZoomingSpeed", 2f);
		// Both bars start inactive, so ShowExtra skips them until they are shown.
		lBar.SetActive(false);
		GameObject lProgress = Build.Node("ProgressBar", t);
		Transform lLine = Build.Node("ProgressLine", lProgress.transform).transform;
		lProgress.SetActive(false);

		Build.Set(lScreen, "_levelBar", lLevelBar);
		Build.Set(lScreen, "_levelMonitor", lZoom);
		Build.Set(lScreen, "_ProgressLine", lLine);
		Build.Set(lScreen, "_ProgressBar", lProgress);
		Build.Set(lScreen, "_LevelCamera", lLevelCamera.gameObject);
		Build.Set(lScreen, "_LevelColider", new[] { lMonitor.gameObject, lBorder, lExit });
		Build.Set(lScreen, "_GUIScaleTransition", new[] { lTransition });
		Build.Set(lManager, "_Screens", new GUIItemsManager[] { lScreen });
		Build.Set(lManager, "_StartScreen", lScreen);
		Commands.ShowExtra = () =>
		{
			// The destroyed-object check stops the report once this scene's objects are gone.
			if (!lMonitor) return;
			if (lMonitor.gameObject.activeInHierarchy) EngineHost.Print("monitor zoom: " + CardBoardNumber(lMonitor.transform.localScale.x));
			if (lBar.activeInHierarchy) EngineHost.Print("bar LevelBar: " + CardBoardNumber(lFill.localScale.x));
			if (lProgress.activeInHierarchy) EngineHost.Print("bar ProgressLine: " + CardBoardNumber(lLine.localScale.x));
			foreach (GameObject g in lTouchButtons)
			{
				if (!g.activeInHierarchy) continue;
				Vector3 p = lGuiCamera.WorldToScreenPoint(g.transform.position);
				// Positions are rounded to whole pixels with invariant formatting.
				EngineHost.Print("touch " + g.name + ": " + p.x.ToString("0", CultureInfo.InvariantCulture) + " " + p.y.ToString("0", CultureInfo.InvariantCulture));
			}
		};
	}

	/// <summary>
	/// Two decimals with a dot in every culture, e.g. 1.2 prints as "1.20".
	/// </summary>
	static string CardBoardNumber(float pValue) { return pValue.ToString("0.00", CultureInfo.InvariantCulture); }
}
