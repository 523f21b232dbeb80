// The start's commands, one a line (see README): click, hover, key, tap, touch, drag, wait, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	/// Extra lines for "show", added by the scenes that have more to tell (aim, targets, controls).
	public static Action ShowExtra;

	static float Number(string pText) { return float.Parse(pText, CultureInfo.InvariantCulture); }

	public static void Run(string pLine)
	{
		string[] w = pLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string lArg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : "";
		switch (w[0])
		{
			case "click": Click(lArg); break;
			case "hover": Hover(lArg); break;
			case "key": EngineHost.KeyPress((KeyCode)Enum.Parse(typeof(KeyCode), lArg)); break;
			case "tap":
				EngineHost.Mouse(true, new Vector3(Number(w[1]), Number(w[2]), 0));
				EngineHost.Mouse(false, new Vector3(Number(w[1]), Number(w[2]), 0));
				break;
			case "touch":
				TouchPhase lPhase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true);
				EngineHost.Touch(int.Parse(w[1]), lPhase, new Vector2(Number(w[3]), Number(w[4])));
				break;
			case "drag":
				GameObject lDrag = Find(w[1]);
				if (lDrag != null) EventSystem.ExecuteDrag(lDrag, Number(w[2]));
				break;
			case "wait": EngineHost.Run(Number(w[1])); break;
			case "show": Show(); break;
			case "quit": Application.Quit(); break;
			default: EngineHost.Print("unknown command: " + w[0]); break;
		}
	}

	/// The active object of that name; one that takes clicks is preferred.
	public static GameObject Find(string pName)
	{
		GameObject[] lAll = EngineHost.ActiveObjects().Where(g => g.name == pName).ToArray();
		GameObject lFound = lAll.FirstOrDefault(g => g.GetComponent<Selectable>() != null) ?? lAll.FirstOrDefault(g => g.GetComponent<Collider>() != null) ?? lAll.FirstOrDefault();
		if (lFound == null) EngineHost.Print("no active object " + pName);
		return lFound;
	}

	static Vector3 ScreenPoint(GameObject pObject)
	{
		Camera lCamera = Camera.main;
		return lCamera != null ? lCamera.WorldToScreenPoint(pObject.transform.position) : Vector3.zero;
	}

	static void Click(string pName)
	{
		GameObject lTarget = Find(pName);
		if (lTarget == null) return;
		if (lTarget.GetComponent<Collider>() != null && lTarget.GetComponent<RectTransform>() == null)
		{
			EngineHost.Mouse(true, ScreenPoint(lTarget));
			EngineHost.Mouse(false, ScreenPoint(lTarget));
			return;
		}
		EventSystem.ExecuteClick(lTarget);
		EngineHost.Step();
	}

	/// The mouse button held down over it, not released: a GUIButton reports a hover only while pressed.
	static void Hover(string pName)
	{
		GameObject lTarget = Find(pName);
		if (lTarget != null) EngineHost.Mouse(true, ScreenPoint(lTarget));
	}

	/// Scene, active screen, every active text and button, then what the scene adds.
	public static void Show()
	{
		EngineHost.Print("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		foreach (ScreenManager m in UnityEngine.Object.FindObjectsOfType<ScreenManager>())
			if (m.GetCurrentScreen() != null) EngineHost.Print("screen: " + m.GetCurrentScreen().name);
		foreach (GameObject g in EngineHost.ActiveObjects())
		{
			Text lText = g.GetComponent<Text>();
			TextMesh lMesh = g.GetComponent<TextMesh>();
			string lShown = (lText != null ? lText.text : lMesh != null ? lMesh.text : "") ?? "";
			if (lShown != "") EngineHost.Print("text " + g.name + ": " + lShown.Replace("\n", " / "));
			Selectable lButton = g.GetComponent<Selectable>();
			if (lButton != null && !(lButton is UnityEngine.UI.Extensions.HorizontalScrollSnap))
				EngineHost.Print("button " + g.name + (lButton.IsInteractable() ? "" : " (off)"));
			else if (g.GetComponent<GUIButton>() != null || g.GetComponent<GUIButtonMultiTouch>() != null)
				EngineHost.Print("button " + g.name);
			Image lImage = g.GetComponent<Image>();
			if (lImage != null && lImage.fillAmount < 1) EngineHost.Print("bar " + g.name + ": " + lImage.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		}
		if (ShowExtra != null) ShowExtra();
	}
}
