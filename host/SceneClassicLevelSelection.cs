/*
 * Builds the classic level menu: fifty numbered icon buttons in a grid under one collider root,
 * Enter and TempRestart buttons, a hidden progress background with its line, and three text
 * meshes. All of these go to a GuiLevelSelection screen that the ScreenManager starts on.
 * LevelMenuCamera, shared with the cardboard menu, supplies the camera, sound and event system.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	public static void ClassicLevelSelection()
	{
		ScreenManager lManager = Build.Node("ScreenManager").AddComponent<ScreenManager>();
		Camera lCamera = LevelMenuCamera(lManager, "Camera");
		GuiLevelSelection lScreen = Build.Node("GuiLevelSelection").AddComponent<GuiLevelSelection>();
		Transform t = lScreen.transform;
		GameObject lColider = Build.Node("LevelColider", t);
		GUIButton[] lIcons = new GUIButton[50];
		for (int i = 0; i < 50; i++)
			lIcons[i] = Build.SpriteButton((i + 1).ToString(), lColider.transform, new Vector3(-7.2f + 1.6f * (i % 10), 3.5f - 1.2f * (i / 10), 0));
		Build.SpriteButton("Enter", lColider.transform, new Vector3(6, -4, 0));
		Build.SpriteButton("TempRestart", lColider.transform, new Vector3(-6, -4, 0));
		GameObject lBg = Build.Node("ProgressBg", t);
		Transform lLine = Build.Node("ProgressLine", lBg.transform).transform;
		// The full line is 8 wide, and ShowExtra divides by 8 so a full bar prints 1.00.
		lLine.localScale = new Vector3(8, 0.2f, 1);
		lBg.SetActive(false);
		Build.Set(lScreen, "_Camera", lCamera.transform);
		Build.Set(lScreen, "_ProgressLine", lLine);
		Build.Set(lScreen, "_ProgressBg", lBg);
		Build.Set(lScreen, "_LevelColider", lColider);
		Build.Set(lScreen, "_TextObjective", Build.Node("Objective", t).AddComponent<TextMesh>());
		Build.Set(lScreen, "_TextObjectiveOnLoad", Build.Node("ObjectiveOnLoad", lBg.transform).AddComponent<TextMesh>());
		Build.Set(lScreen, "_TextMissionCount", Build.Node("MissionCount", t).AddComponent<TextMesh>());
		Build.Set(lScreen, "_Icon", lIcons);
		Build.Set(lScreen, "_EnemyStrengthInLevel", new int[28]);
		Build.Set(lManager, "_Screens", new GUIItemsManager[] { lScreen });
		Build.Set(lManager, "_StartScreen", lScreen);
		Commands.ShowExtra = () =>
		{
			foreach (GUIButton b in lIcons)
				if (b && b.GetComponent<SpriteRenderer>().sprite?.name == b.name + " selected") EngineHost.Print("selected: " + b.name);
			if (lBg && lBg.activeInHierarchy) EngineHost.Print("bar ProgressLine: " + (lLine.localScale.x / 8).ToString("0.00", CultureInfo.InvariantCulture));
		};
	}

	/// The menu's main camera (orthographic, with the effects' AudioSource), the SoundHandler and the ScreenManager's EventSystem.
	static Camera LevelMenuCamera(ScreenManager pManager, string pName)
	{
		// The camera's node carries an AudioSource.
		Camera lCamera = Build.Node(pName, null, typeof(AudioSource)).AddComponent<Camera>();
		lCamera.tag = "MainCamera";
		lCamera.orthographic = true;
		lCamera.transform.localPosition = new Vector3(0, 0, -10);
		SoundHandler lSound = Build.Node("SoundHandler", null, typeof(AudioSource)).AddComponent<SoundHandler>();
		lSound._BgSounds = Build.Clips("Menutune", "SniperTune");
		lSound._AudioClip = Build.Clips("ButtonClick");
		// Only the cardboard menu sets a handler first; here it is null and the step is skipped.
		if (pManager._Handler != null) pManager._Handler._SoundHandler = lSound;
		Build.Set(pManager, "_EventSystem", Build.Node("EventSystem").AddComponent<EventSystem>());
		return lCamera;
	}
}
