/*
 * Builds the tutorial briefing on a GUIComandoIns canvas. Two figures slide in from opposite
 * sides, and four scaling pop-ups are added, two of which hold typed lines that share the
 * SoundHandler. There is also a Continue button, a hidden loading group whose fill bar starts
 * empty, and a hidden tap prompt. The ScreenManager starts on that screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// The tutorial briefing: the captain and the soldier slide in and talk in typed pop-ups; taps go on.
	public static void InitCommando()
	{
		// Clears the report closure a menu scene may have left, so nothing from it prints here.
		Commands.ShowExtra = null;
		ScreenManager lScreens = Build.Node("00 ScreenManager", null, typeof(ScreenManager)).GetComponent<ScreenManager>();
		GameObject lCamera = Build.Node("Main Camera", null, typeof(Camera), typeof(AudioSource));
		lCamera.tag = "MainCamera";
		SoundHandler lSound = Build.Node("SoundHandler", null, typeof(AudioSource)).AddComponent<SoundHandler>();
		lSound._BgSounds = Build.Clips("Menutune", "SniperTune");
		lSound._AudioClip = Build.Clips("May 14 sniper -Text 5", "ButtonClick");

		GameObject lCanvas = Build.Ui("GUIComandoInsCanvas", null);
		GUIComandoIns lIns = lCanvas.AddComponent<GUIComandoIns>();
		// The start and end points mirror each other: the soldier moves from x 10 to 4 and the
		// captain from -10 to -4.
		Build.Set(lIns, "_Solider", Figure("Solider", lCanvas.transform, new Vector3(10, 0, 0), new Vector3(4, 0, 0)));
		Build.Set(lIns, "_Camando", Figure("Camando", lCanvas.transform, new Vector3(-10, 0, 0), new Vector3(-4, 0, 0)));
		// Only these two pop-ups get typed text; the Scale pop-ups are built separately and left
		// empty.
		GUIScaleMove lSoliderPopUp = PopUp("SoliderPopUp", lCanvas.transform), lCamandoPopUp = PopUp("CamandoPopUp", lCanvas.transform);
		Build.Set(lIns, "_SoliderPopUp", lSoliderPopUp);
		Build.Set(lIns, "_CamandoPopUp", lCamandoPopUp);
		Build.Set(lIns, "_SoliderPopUpScale", PopUp("SoliderPopUpScale", lCanvas.transform));
		Build.Set(lIns, "_CamandoPopUpScale", PopUp("CamandoPopUpScale", lCanvas.transform));
		Build.Set(lIns, "_SoliderText", TypeText("SoliderText", lSoliderPopUp.transform, lSound));
		Build.Set(lIns, "_CamandoText", TypeText("CamandoText", lCamandoPopUp.transform, lSound));
		Build.Button("Continue", lCanvas.transform);
		GameObject lLoading = Build.Ui("Loading", lCanvas.transform);
		lLoading.SetActive(false);
		Build.Set(lIns, "_ProgressLine", Build.Ui("ProgressLine", lLoading.transform).transform);
		Image lBar = Build.Ui("ProgressBar", lLoading.transform, typeof(Image)).GetComponent<Image>();
		// The fill starts at zero, so the bar shows empty until it is advanced.
		lBar.fillAmount = 0;
		Build.Set(lIns, "_ProgressBar", lBar);
		GameObject lTap = Build.Text("TaptoContinue", lCanvas.transform, "Tap to continue").gameObject;
		lTap.SetActive(false);
		Build.Set(lIns, "_TaptoContinue", lTap);

		EventSystem lEvents = Build.Node("EventSystem", null, typeof(EventSystem)).GetComponent<EventSystem>();
		Build.Set(lScreens, "_EventSystem", lEvents);
		Build.Set(lScreens, "_Screens", new GUIItemsManager[] { lIns });
		Build.Set(lScreens, "_StartScreen", lIns);
	}

	static GUISimpleMove Figure(string pName, Transform pParent, Vector3 pFrom, Vector3 pTo)
	{
		GameObject g = Build.Ui(pName, pParent, typeof(Image));
		// The figure starts inactive and moves at speed 2 between the given points.
		g.SetActive(false);
		GUISimpleMove lMove = g.AddComponent<GUISimpleMove>();
		Build.Set(lMove, "mvStartPos", pFrom);
		Build.Set(lMove, "mvEndPos", pTo);
		Build.Set(lMove, "_Speed", 2f);
		return lMove;
	}

	static GUIScaleMove PopUp(string pName, Transform pParent)
	{
		GameObject g = Build.Ui(pName, pParent, typeof(Image));
		g.SetActive(false);
		GUIScaleMove lMove = g.AddComponent<GUIScaleMove>();
		// Pop-ups grow from zero to full scale at speed 4, twice the figures' speed.
		Build.Set(lMove, "mvStartPos", Vector3.zero);
		Build.Set(lMove, "mvEndPos", Vector3.one);
		Build.Set(lMove, "_Speed", 4f);
		return lMove;
	}

	/// A typed line inside its speaker's pop-up.
	static GUITypeText TypeText(string pName, Transform pPopUp, SoundHandler pSound)
	{
		// Parenting the text to its pop-up lets it move and scale with it.
		GameObject g = Build.Node(pName, pPopUp, typeof(TextMesh));
		GUITypeText lType = g.AddComponent<GUITypeText>();
		Build.Set(lType, "_Delay", 0.03f);
		// Both typed lines use the one scene SoundHandler.
		Build.Set(lType, "_SoundHandler", pSound);
		return lType;
	}
}
