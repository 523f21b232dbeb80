// Stand-in for the Unity engine: time, input, screen, application, PlayerPrefs, Debug and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This equals the sum of the fixed frame steps here, while in Unity it is real elapsed
		/// time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float pStep)
		{
			frameCount++;
			unscaledDeltaTime = pStep;
			unscaledTime += pStep;
			deltaTime = pStep * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = 0; frameCount = 0; }
	}

	/// <summary>
	/// Only these three keys exist here, while Unity's KeyCode has a member for every key.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27, Space = 32 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition;
		internal static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sHeld = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		internal static bool sMouseDown, sMouseHeld, sMouseUp;
		internal static readonly List<Touch> sTouches = new List<Touch>();

		public static bool GetKey(KeyCode pKey) { return sHeld.Contains(pKey); }
		public static bool GetKeyDown(KeyCode pKey) { return sDown.Contains(pKey); }
		public static bool GetKeyUp(KeyCode pKey) { return sUp.Contains(pKey); }
		/// <summary>
		/// Only button 0 ever reads as pressed here, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int pButton) { return pButton == 0 && sMouseHeld; }
		public static bool GetMouseButtonDown(int pButton) { return pButton == 0 && sMouseDown; }
		public static bool GetMouseButtonUp(int pButton) { return pButton == 0 && sMouseUp; }
		public static int touchCount { get { return sTouches.Count; } }
		public static Touch GetTouch(int pIndex) { return sTouches[pIndex]; }

		/// A key or button event lasts one frame; a touch that began or moved is then stationary,
		/// and one that ended is gone.
		internal static void EndFrame()
		{
			sDown.Clear(); sUp.Clear();
			sMouseDown = sMouseUp = false;
			sTouches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < sTouches.Count; i++)
			{
				Touch t = sTouches[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				sTouches[i] = t;
			}
		}
		internal static void Reset()
		{
			sDown.Clear(); sHeld.Clear(); sUp.Clear(); sTouches.Clear();
			sMouseDown = sMouseHeld = sMouseUp = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, settable fields here, while in Unity the size comes from the display
		/// and cannot be set.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor }

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// This is always LinuxPlayer here, while in Unity it is the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// This is always true here, while Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static int loadedLevel { get { return EngineHost.sActiveScene; } }

		public static void LoadLevel(string pName) { SceneManagement.SceneManager.LoadScene(pName); }
		public static void LoadLevel(int pIndex) { SceneManagement.SceneManager.LoadScene(pIndex); }
		public static AsyncOperation LoadLevelAsync(string pName) { return SceneManagement.SceneManager.LoadSceneAsync(pName); }

		/// Sends OnApplicationQuit to every active script, saves PlayerPrefs and ends the player loop.
		public static void Quit()
		{
			if (EngineHost.Quitting) return;
			EngineHost.Quitting = true;
			EngineHost.Print("quit");
			foreach (Behaviour b in EngineHost.sBehaviours.ToArray())
				if (b.mbAwake && b.isActiveAndEnabled) EngineHost.Call(b, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress;
		public bool isDone;
	}

	public static class Debug
	{
		public static void Log(object pMessage) { EngineHost.Print("log: " + pMessage); }
		/// <summary>
		/// Errors print with the same prefix as plain logs, unlike Unity, which marks them as
		/// errors.
		/// </summary>
		public static void LogError(object pMessage) { EngineHost.Print("log: " + pMessage); }
		/// <summary>
		/// This draws nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 pStart, Vector3 pEnd, Color pColor, float pDuration) { }
	}

	/// Kept in a plain text file, one key a line: "int Energy = 5", "float CameraPosX = -120",
	/// "string EnergyTime = ...". The file is the one PLAYERPREFS_FILE names, else playerprefs.txt
	/// in the working folder; it is read at first use and written by Save() and quit.
	public static class PlayerPrefs
	{
		public static string Path;
		static Dictionary<string, object> sValues;

		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = new Dictionary<string, object>();
					if (Path == null) Path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
					if (File.Exists(Path))
						foreach (string lLine in File.ReadAllLines(Path))
						{
							int lSpace = lLine.IndexOf(' '), lEq = lLine.IndexOf(" = ");
							if (lSpace < 0 || lEq < lSpace) continue;
							string lType = lLine.Substring(0, lSpace), lKey = lLine.Substring(lSpace + 1, lEq - lSpace - 1), lValue = lLine.Substring(lEq + 3);
							if (lType == "int") sValues[lKey] = int.Parse(lValue, CultureInfo.InvariantCulture);
							else if (lType == "float") sValues[lKey] = float.Parse(lValue, CultureInfo.InvariantCulture);
							else sValues[lKey] = lValue;
						}
				}
				return sValues;
			}
		}

		/// Forgets what was read, so the next use reads the file again.
		public static void Reload() { sValues = null; }

		static T Get<T>(string pKey, T pDefault) { object v; return Values.TryGetValue(pKey, out v) && v is T t ? t : pDefault; }
		public static int GetInt(string pKey, int pDefault = 0) { return Get(pKey, pDefault); }
		public static float GetFloat(string pKey, float pDefault = 0) { return Get(pKey, pDefault); }
		public static string GetString(string pKey, string pDefault = "") { return Get(pKey, pDefault); }
		public static void SetInt(string pKey, int pValue) { Values[pKey] = pValue; }
		public static void SetFloat(string pKey, float pValue) { Values[pKey] = pValue; }
		public static void SetString(string pKey, string pValue) { Values[pKey] = pValue; }
		public static bool HasKey(string pKey) { return Values.ContainsKey(pKey); }

		public static void Save()
		{
			List<string> lLines = new List<string>();
			foreach (KeyValuePair<string, object> p in Values)
			{
				string lType = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				lLines.Add(lType + " " + p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(Path, lLines);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = EngineHost.SceneName(EngineHost.sActiveScene), buildIndex = EngineHost.sActiveScene }; }
		public static void LoadScene(string pName) { EngineHost.RequestLoad(EngineHost.SceneIndex(pName), null); }
		public static void LoadScene(int pIndex) { EngineHost.RequestLoad(pIndex, null); }
		public static AsyncOperation LoadSceneAsync(string pName) { return LoadSceneAsync(EngineHost.SceneIndex(pName)); }
		public static AsyncOperation LoadSceneAsync(int pIndex)
		{
			AsyncOperation lOp = new AsyncOperation();
			EngineHost.RequestLoad(pIndex, lOp);
			return lOp;
		}
	}
}
