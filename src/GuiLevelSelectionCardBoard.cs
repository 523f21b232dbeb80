/*
 * Level-select screen driven by hover and click. Hovering the monitor zooms the level bar, and its
 * completion callback then zooms the monitor to show the levels. A mission click locks further
 * hover zooms and plays the scale-out transitions. After a one-second delay it sets the level and
 * loads "BrokenCity", hiding the level camera and colliders. OnEntry and OnExit run the same
 * transitions with a different second argument.
 */
using UnityEngine;

public class GuiLevelSelectionCardBoard : GUIItemsManager 
{	
	AsyncOperation ao;

	[SerializeField]
	ProgressBarContinuousMove _levelBar;
	[SerializeField]
	GuiZoomHighlight _levelMonitor;
	[SerializeField]
	Transform _ProgressLine;
	[SerializeField]
	GameObject _ProgressBar;
	[SerializeField]
	GameObject _LevelCamera;
	[SerializeField]
	GameObject[] _LevelColider;

	[SerializeField]
	GameObject _LevelHandler;
	[SerializeField]
	GUIScaleTransition[] _GUIScaleTransition;
	/// <summary>
	/// Set once a mission is chosen, so hovering the monitor no longer starts the zoom during
	/// loading.
	/// </summary>
	bool mbIsStopLoadLevel;

	int miSelectedLevel;
	string msSelectedScene;

	bool mbActiveProgress;

	void Awake () 
	{
	
	}
	void Start ()
	{
		// Replaces whatever was assigned in the inspector with the object named "LevelHandler" in
		// the scene.
		_LevelHandler = GameObject.Find ("LevelHandler");
		Debug.Log (LevelHandler._Tutorial);
	}
	public override void SetButtonClick(string pName)
	{
		// The click sound plays for every button name, including unmatched ones.
		_ScreenManager._Handler._SoundHandler.SetSfx ("ButtonClick");
		switch(pName)
		{
			case "AfganMission1":
			SetLevelActive("BrokenCity",1);
				break;
			case "AfganMission2":
			SetLevelActive("BrokenCity",2);
				break;
			case "AfganMission3":
			SetLevelActive("BrokenCity",3);
				break;
			case "AfganMission4":
			SetLevelActive("BrokenCity",4);
				break;
			case "Exit":
			Application.Quit();
				break;
			default:
				break;
		}
	}
	public override void SetButtonHover(string pName)
	{
		switch(pName)
		{
			case "LevelSelectionMonitor":
			if(!mbIsStopLoadLevel)
				_levelBar.SetZoom(true, SetShowLevel);
				break;
			case "LevelBorder":
			_levelMonitor.SetZoom(false);
				break;
		}
	}
	void SetShowLevel()
	{
		_levelMonitor.SetZoom (true);
	}
	void SetLevelActive(string pScene, int pLevel)
	{
		mbIsStopLoadLevel = true;
		_levelMonitor.SetZoom(false);
		for(int i = 0; i < _GUIScaleTransition.Length; i++)
			_GUIScaleTransition[i].SetScaleTrans(true, false);
		msSelectedScene = pScene;
		miSelectedLevel = pLevel;
		// Calls DelayForSound after one second, so the click sound and transitions play before the
		// scene load starts.
		Invoke ("DelayForSound", 1);
	}

	void DelayForSound()
	{
		LevelHandler._Instance.SetLevel (miSelectedLevel);
		SetScene (msSelectedScene);
	}

	void SetScene(string pLevel)
	{
		mbActiveProgress = true;
		ao = Application.LoadLevelAsync (pLevel);
		_ProgressBar.SetActive (true);
		_LevelCamera.SetActive (false);
		for(int i = 0; i < _LevelColider.Length; i++)
		{
			_LevelColider[i].SetActive(false);
		}
	}

	public override void OnEntry()
	{
		Debug.Log ("OnEntry");
		for(int i = 0; i < _GUIScaleTransition.Length; i++)
			_GUIScaleTransition[i].SetScaleTrans(true, true);
	}

	public override void OnExit()
	{
		for(int i = 0; i < _GUIScaleTransition.Length; i++)
			_GUIScaleTransition[i].SetScaleTrans(true, false);
	}

	void Update ()
	{
		if (mbActiveProgress) 
		{
			// Uses the raw 0 to 1 progress as the x scale, so the full bar has scale 1.
			_ProgressLine.localScale = new Vector3(ao.progress, 1,1);
		}
	}
}
