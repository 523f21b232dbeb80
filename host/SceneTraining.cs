/*
 * Builds the training on top of the shared gameplay scene. It wakes the level root, starts the
 * gameplay screen directly, gives the CityLevelHandler a single inactive level template, and
 * places soldiers that it groups into ComandoTraining's segments. A second ScreenManager holds the
 * GUITutorial canvas, whose panels, arrow, text and scale transition are bound by field name and
 * whose aim widgets are taken from the gameplay screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// The training: the gameplay scene with no pre-play menu, one training level whose soldiers are
	/// grouped by ComandoTraining's stages (1 then 3), and the step tutorial over the gameplay screen,
	/// held by a ScreenManager of its own so that both screens stay up.
	public static void Training()
	{
		GameHandler h = Gameplay("Training", 1, 0);
		CityLevelHandler lLevels = h._CityLevelHandler;
		lLevels.gameObject.SetActive(true);
		Build.Set(h._ScreenManager, "_StartScreen", h._GUIGamePlay);
		LevelImplementation lLevel = Build.Node("Training", lLevels.transform, typeof(LevelImplementation)).GetComponent<LevelImplementation>();
		// The template stays inactive, and CityLevelHandler plays an instantiated, activated copy
		// of it.
		lLevel.gameObject.SetActive(false);
		// Five kills matches the five soldiers built below: one, then three, then the tutorial
		// enemy.
		lLevel._EnemiesToKill = 5;
		Build.Set(lLevel, "_NavEnemyMovement", new NavEnemyMovement[0]);
		Build.Set(lLevel, "_InitAudio", "");
		Build.Set(lLevels, "_Levels", new[] { lLevel });

		GameObject Soldier(string pName, float pX, float pZ) { return Missions.Soldier(pName, lLevels.transform, new Vector3(pX, 0, pZ), false).gameObject; }
		ComandoTraining t = h._ComandoTraining = Build.Node("ComandoTraining", null, typeof(ComandoTraining)).GetComponent<ComandoTraining>();
		t._Handler = h;
		// There are four segments: the first holds Enemy1, the second holds Enemy2 to Enemy4, and
		// the last two hold no objects.
		t._SegementObjects = new[] { new[] { Soldier("Enemy1", 0, 60) }, new[] { Soldier("Enemy2", -10, 60), Soldier("Enemy3", 0, 70), Soldier("Enemy4", 10, 60) }, new GameObject[0], new GameObject[0] }
			.Select(o => new ComandoTraining.TutorialSegement { _Objects = o }).ToArray();
		GameObject lEnemy = Soldier("TutorialEnemy", 6, 55);
		lEnemy.SetActive(false);

		// This manager sits on an object without a GameHandler, so its _Handler is set here rather
		// than found by ScreenManager.Awake.
		ScreenManager lScreens = Build.Node("00 TutorialScreenManager", null, typeof(ScreenManager)).GetComponent<ScreenManager>();
		lScreens._Handler = h;
		GUITutorial g = h._GUITutorial = Build.Ui("GUITutorialCanvas", null).AddComponent<GUITutorial>();
		g.transform.position = sGUI;
		Build.Set(lScreens, "_Screens", new GUIItemsManager[] { g });
		Build.Set(lScreens, "_StartScreen", g);
		GameObject lBg = Build.Ui("Bg", g.transform, typeof(Image));
		GUIScaleTransition lScale = lBg.AddComponent<GUIScaleTransition>();
		foreach (var (f, v) in new (string, object)[] { ("_X", true), ("_Y", true), ("_TransistScale", Vector3.zero), ("_Speed", 5f) }) Build.Set(lScale, f, v);
		TextMesh lText = Build.Node("InstructionText", g.transform, typeof(TextMesh)).GetComponent<TextMesh>();
		g.EnemyArrow = Build.Ui("EnemyArrow", g.transform, typeof(Image));
		// There are six panels, Instruction1 to Instruction5 plus the arrow, and all start hidden;
		// only the first five are bound as _Instruction.
		GameObject[] lPanels = Enumerable.Range(1, 5).Select(i => Build.Ui("Instruction" + i, g.transform, typeof(Image))).Append(g.EnemyArrow).ToArray();
		foreach (GameObject p in lPanels) p.SetActive(false);
		foreach (var (f, v) in new (string, object)[] { ("_InstructionText", lText), ("_Instruction", lPanels.Take(5).ToArray()), ("_Enemy", lEnemy), ("_Bg", lBg),
			("_InsText", lText.gameObject), ("_GUIScaleTransition", new[] { lScale }), ("_GUICamera", h._EventHandler._GUICamera.transform) })
			Build.Set(g, f, v);
		g._TargetAim = h._GUIGamePlay._TargetAim;
		g._TargetPoint = h._GUIGamePlay._TargetPoint;
		g._Slider = h._GUIGamePlay._Slider;
	}
}
