/*
 * Lets the player pick a mission and loads it. Mission numbers 1 to 28 map to the "BrokenCity"
 * scene and higher numbers to "IraqFlats". Awake sends the player to the tutorial first unless it
 * is finished. Start restores the last mission and camera position from PlayerPrefs. "Enter" saves
 * the choice, and after a one-second delay it sets the level and enemy strength and starts an
 * async load that Update shows by scaling a progress line.
 */
using UnityEngine;

public class GuiLevelSelection : GUIItemsManager 
{	
	/// <summary>
	/// Number of missions in the first environment. It is also the offset added for the second one.
	/// </summary>
	int maxLevelsIn1 = 28;

	AsyncOperation ao;
	[SerializeField]
	Transform _Camera;
	[SerializeField]
	Transform _ProgressLine;
	[SerializeField]
	GameObject _ProgressBg;
	[SerializeField]
	GameObject _LevelColider;
	[SerializeField]
	TextMesh _TextObjective;
	[SerializeField]
	TextMesh _TextObjectiveOnLoad;
	[SerializeField]
	TextMesh _TextMissionCount;
	[SerializeField]
	GUIButton[] _Icon;
	[SerializeField]
	int[] _EnemyStrengthInLevel;
	[SerializeField]
	int[] _Stablity ;
	[SerializeField]
	int[] _Zoom ;
	[SerializeField]
	int[] _Reload ;
	[SerializeField]
	int[] _Range ;
	[SerializeField]
	int[] _ClipSize;

	int miClickedMission;

	Vector3 mvCamerePos;

	Vector3 mvInitBarScale;
	float mfInitScaleX;

	bool mbLoadLevelOnce;
	/// <summary>
	/// Becomes 28 when the second environment was last played, turning the saved in-environment
	/// level back into a global mission number.
	/// </summary>
	int miSecondStartIndex;

	
	int miSelectedLevel;
	string msSelectedScene;

	bool mbActiveProgress;

	void Awake () 
	{
		Init ();
		if(PlayerPrefs.GetInt("EnvironmentSelected") == 1)
		{
			miSecondStartIndex = 28;	
		}

	}
	void Init()
	{
		// Runs from Awake before miSecondStartIndex is set, so the offset here is 0. Start
		// recomputes it with the offset.
		miClickedMission = miSecondStartIndex + LevelHandler._Instance.GetLevel();

		if(PlayerPrefs.GetInt("IsInitTutorial") == 0)
		{
			Application.LoadLevel ("InitCommando");
			PlayerPrefs.SetInt("TutorialSegements", 0);	
		}
	}
	void Start () 
	{
		mvInitBarScale = _ProgressLine.localScale;
		mfInitScaleX = mvInitBarScale.x;

		mvInitBarScale.x = 0;
		_ProgressLine.localScale = mvInitBarScale;

		// For example, with EnvironmentSelected 1 and CurrentLevel 3 this gives 31, which
		// highlights _Icon[30].
		miClickedMission = miSecondStartIndex + PlayerPrefs.GetInt("CurrentLevel");

		Debug.Log (miClickedMission);

		mvCamerePos = _Camera.localPosition;
		if(PlayerPrefs.HasKey("CameraPosX"))
		{
			mvCamerePos.x = PlayerPrefs.GetFloat("CameraPosX");
		}
		_Camera.localPosition = mvCamerePos;
		SetReqPrtiesInMission (miClickedMission - 1);		
		_Icon [miClickedMission - 1].SetSelected ();
	}

	public override void SetButtonClick(string pName)
	{
		switch(pName)
		{
			case "Enter":
			if(!mbLoadLevelOnce)
			{
				if(miClickedMission <= maxLevelsIn1)
				{
					SetLevelActive("BrokenCity",miClickedMission);
					PlayerPrefs.SetInt("EnvironmentSelected", 0);
				}
				else
				{
					// Converts to a level within the environment, for example mission 31 becomes
					// IraqFlats level 3.
					SetLevelActive("IraqFlats",miClickedMission - maxLevelsIn1);
					PlayerPrefs.SetInt("EnvironmentSelected", 1);
				}
				// Saves the in-environment level, not the global number. Start adds
				// miSecondStartIndex back.
				PlayerPrefs.SetInt("CurrentLevel", miSelectedLevel);

				// mvCamerePos.x was captured in SetReqPrtiesInMission, so the camera returns here
				// next time.
				PlayerPrefs.SetFloat("CameraPosX",mvCamerePos.x);

				mbLoadLevelOnce = true;
			}
				break;
			case "TempRestart":
				PlayerPrefs.SetInt("IsInitTutorial", 0);
				Init();
				break;
			case "Currency":
			break;
			case "Upgrade":
			break;
			case "Guns":
				break;
			case "Continue":
				break;
			case "Back":
				break;
			default:
				// Any other button name must be a 1-based mission number, since int.Parse throws
				// FormatException on non-numeric text.
				miClickedMission = int.Parse(pName);
				SetReqPrtiesInMission(miClickedMission - 1);
				SetHilightIcon();
				break;
		}
	}
	void SetHilightIcon()
	{
		for (int i = 0; i < _Icon.Length; i++) 
		{
			if(i == miClickedMission - 1)
			{
				_Icon[i].SetSelected();
			}
			else
			{
				_Icon[i].SetNormal();
			}
		}
	}
	void SetReqPrtiesInMission(int pMissionIndex)
	{
		// Reads the objective from miClickedMission rather than the parameter. Every caller passes
		// miClickedMission - 1, so the two agree.
		_TextObjective.text = LevelHandler._Instance._Objectives [miClickedMission - 1];
		_TextObjectiveOnLoad.text = LevelHandler._Instance._Objectives [miClickedMission - 1];
		_TextMissionCount.text = (pMissionIndex + 1).ToString ();
		mvCamerePos.x = _Camera.localPosition.x;
	}

	void SetLevelActive(string pScene, int pLevel)
	{
		msSelectedScene = pScene;
		miSelectedLevel = pLevel;
		Invoke ("DelayForSound", 1);
	}

	void DelayForSound()
	{
		LevelHandler._Instance.SetLevel (miSelectedLevel);
		// Indexed by the level within the environment, so both environments share the same
		// strength entries.
		LevelHandler._Instance.SetEnemyStrength (_EnemyStrengthInLevel [miSelectedLevel-1]);
		SetScene (msSelectedScene);
	}

	void SetScene(string pLevel)
	{
		mbActiveProgress = true;
		ao = Application.LoadLevelAsync (pLevel);
		_ProgressBg.SetActive (true);
		_LevelColider.SetActive (false);
	}

	void Update ()
	{
		if (mbActiveProgress) 
		{
			// Scales from the width stored in Start, for example a progress of 0.5 gives half of
			// mfInitScaleX.
			mvInitBarScale.x = ao.progress * mfInitScaleX;
			_ProgressLine.localScale = mvInitBarScale;
		}
	}
}
