using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds the scene's screens: gives each its _ScreenManager and Init in Awake, shows the start
/// screen, and switches screens by name. A switch requested with LoadScreen runs in the next
/// Update, after the caller's frame: the current screen's exit (BeginExit, OnExit, deactivate),
/// then the next one's entry (activate, InitializeChildGUI, BeginEntry, SetEnable, OnEntry).
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameHandler _Handler;
	[SerializeField]
	EventSystem _EventSystem;
	[SerializeField]
	Camera _GUICamera;
	[SerializeField]
	GUIItemsManager[] _Screens;
	[SerializeField]
	GUIItemsManager _StartScreen;

	GUIItemsManager mCurrentScreen;
	GUIItemsManager mNextScreen;
	bool mbSwitching;

	void Awake()
	{
		if (_Handler == null)
		{
			_Handler = GetComponent<GameHandler>();
		}
		for (int i = 0; i < _Screens.Length; i++)
		{
			_Screens[i]._ScreenManager = this;
			_Screens[i].Init(_EventSystem, _GUICamera);
		}
	}

	void Start()
	{
		for (int i = 0; i < _Screens.Length; i++)
		{
			if (_Screens[i] != _StartScreen)
			{
				_Screens[i].gameObject.SetActive(false);
			}
		}
		if (_StartScreen != null)
		{
			mbSwitching = true;
			EnterScreen(_StartScreen);
		}
	}

	public GUIItemsManager GetCurrentScreen()
	{
		return mCurrentScreen;
	}

	public void LoadScreen(string pName)
	{
		for (int i = 0; i < _Screens.Length; i++)
		{
			if (_Screens[i].name == pName)
			{
				mNextScreen = _Screens[i];
			}
		}
	}

	void Update()
	{
		if (mNextScreen == null || mbSwitching)
		{
			return;
		}
		GUIItemsManager lNext = mNextScreen;
		GUIItemsManager lCurrent = mCurrentScreen;
		mNextScreen = null;
		mbSwitching = true;
		if (lCurrent == null)
		{
			EnterScreen(lNext);
			return;
		}
		lCurrent.SetEnable(false);
		lCurrent.BeginExit(() =>
		{
			lCurrent.OnExit();
			lCurrent.gameObject.SetActive(false);
			EnterScreen(lNext);
		});
	}

	void EnterScreen(GUIItemsManager pScreen)
	{
		mCurrentScreen = pScreen;
		pScreen.gameObject.SetActive(true);
		pScreen.InitializeChildGUI();
		pScreen.BeginEntry(() =>
		{
			pScreen.SetEnable(true);
			pScreen.OnEntry();
			mbSwitching = false;
		});
	}
}//Class..
