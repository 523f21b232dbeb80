/*
 * Runs a tutorial dialogue between two pop-up characters, then loads the next scene with a
 * progress bar. The saved "TutorialSegements" value picks which script plays, and miIndexIns
 * counts the steps within it. Each tap, or a "Continue" button, calls SetInstruction, which moves
 * one step forward and sets the speech text and pop-up animations for that step. Past a segment's
 * last line, a one-time load starts. The load raises the saved segment by one, so the next visit
 * plays the next script, and it sets mbActiveProgress so Update fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIComandoIns : GUIItemsManager 
{
	[SerializeField]
	GUISimpleMove _Solider;
	[SerializeField]
	GUISimpleMove _Camando;
	[SerializeField]
	GUIScaleMove _SoliderPopUp;
	[SerializeField]
	GUIScaleMove _CamandoPopUp;
	[SerializeField]
	GUIScaleMove _SoliderPopUpScale;
	[SerializeField]
	GUIScaleMove _CamandoPopUpScale;
	[SerializeField]
	GUITypeText _SoliderText;
	[SerializeField]
	GUITypeText _CamandoText;
	[SerializeField]
	Transform _ProgressLine;
	[SerializeField]
	Image _ProgressBar;
	[SerializeField]
	GameObject _TaptoContinue;

	/// <summary>
	/// Read once in Start. Values other than 0, 1 and 2 leave every step doing nothing.
	/// </summary>
	int miSegement;
	/// <summary>
	/// Starts at 0 and is incremented before use, so the first call shows step 1.
	/// </summary>
	int miIndexIns;

	AsyncOperation ao;

	bool mbActiveProgress;
	/// <summary>
	/// Set by the first scene load so that later taps cannot start a second load or bump the saved
	/// segment again.
	/// </summary>
	bool mbLoadOnce;

	void Start()
	{
		miSegement = PlayerPrefs.GetInt("TutorialSegements");
		miIndexIns = 0;
		SetInstruction ();
		_TaptoContinue.SetActive (true);
	}

	public override void SetButtonClick(string pName)
	{
		switch(pName)
		{
			case "Continue":
				SetInstruction ();
				break;
			case "Pause":
				break;
			default:
				break;
		}
	}
	void SetInstruction()
	{
		// Incremented even past the last step. Segment 0 then reaches its empty default, so taps
		// after step 4 do nothing.
		miIndexIns ++;
		switch(miSegement)
		{
			case 0:
				switch(miIndexIns)
				{
						case 1:
							_CamandoText.SetText("Hey there Sergeant... \nAre you ready for \nyour first mission");
							SetComandoAnimation(true);
							_Camando.SetMovement(true);
							_Solider.SetMovement(true);
							_SoliderPopUpScale.SetMovement(false);
							break;
						case 2:
							_SoliderText.SetText("Yes Captain, \nwaiting for your orders");
							SetComandoAnimation(false);
							SetSoliderAnimation(true);
							break;
						case 3:
							_CamandoText.SetText ("There is an enemy soldier \nguarding the area.. \nFind him and take him out");
							SetComandoAnimation(true);
							SetSoliderAnimation(false);
							break;
						case 4:
							_SoliderText.SetText("Roger that");
							SetComandoAnimation(false);
							SetSoliderAnimation(true);
							// The one-second delay lets "Roger that" show before the load starts.
							// The load is then left to LoadLevelAfetrTutorial.
							Invoke("LoadLevelAfetrTutorial", 1);
							break;
						default:
							break;
				}
				break;
			case 1:
				switch(miIndexIns)
				{
						case 1:
							_CamandoText.SetText("Good work sergeant \nLet's test your sniping skills \nwith more enemies.");
							SetComandoAnimation(true);
							_Camando.SetMovement(true);
							_Solider.SetMovement(true);
							_SoliderPopUpScale.SetMovement(false);
							break;
						default:
							// Covers every step after 1. A second tap in segment 1 or 2 loads the
							// scene, and the flag makes later taps no-ops.
							if(!mbLoadOnce)
							{
								ao = Application.LoadLevelAsync ( "BrokenCity" );
								LevelHandler._Instance.SetLevel(2);
								mbActiveProgress = true;
								_TaptoContinue.SetActive (false);
								_ProgressLine.parent.gameObject.SetActive (true);
								_ProgressBar.rectTransform.parent.gameObject.SetActive (true);
								// Segment 1 becomes 2, so the next tutorial visit plays the "ready
								// for the fight" script.
								PlayerPrefs.SetInt("TutorialSegements", miSegement+1);
								mbLoadOnce = true;
							}
							break;
				}
				break;
			case 2:
				switch(miIndexIns)
				{
						case 1:
							_CamandoText.SetText("Now You Are Ready \nFor The Fight");
							SetComandoAnimation(true);
							_Camando.SetMovement(true);
							_Solider.SetMovement(true);
							_SoliderPopUpScale.SetMovement(false);
							break;
						default:
							if(!mbLoadOnce)
							{
								ao = Application.LoadLevelAsync ( "LevelSelection" );
								mbActiveProgress = true;
								_TaptoContinue.SetActive (false);
								_ProgressLine.parent.gameObject.SetActive (true);
								_ProgressBar.rectTransform.parent.gameObject.SetActive (true);
								PlayerPrefs.SetInt("TutorialSegements", miSegement+1);
								// Marks the tutorial as finished. The level selection checks this
								// flag and otherwise sends the player back here.
								PlayerPrefs.SetInt("IsInitTutorial", 1);
								LevelHandler._Instance.SetLevel(3);
								mbLoadOnce = true;
							}
							break;
				}
				break;
			
			default:
				break;
		}
	}

	void LoadLevelAfetrTutorial()
	{
		if(!mbLoadOnce)
		{
			ao = Application.LoadLevelAsync ( "BrokenCity" );
			LevelHandler._Instance.SetLevel(1);
			mbActiveProgress = true;
			_TaptoContinue.SetActive (false);
			_ProgressLine.parent.gameObject.SetActive (true);
			_ProgressBar.rectTransform.parent.gameObject.SetActive (true);
			// Segment 0 becomes 1. CurrentLevel 1 is what the level selection uses to highlight
			// the first mission.
			PlayerPrefs.SetInt("TutorialSegements", miSegement+1);
			PlayerPrefs.SetInt("CurrentLevel", 1);
			mbLoadOnce = true;
		}
	}
	/// <summary>
	/// Drives both the soldier's pop-up and its scale with the same flag, so they show or hide
	/// together.
	/// </summary>
	void SetSoliderAnimation(bool pIsComandoAniElseSolider)
	{
		_SoliderPopUp.SetMovement(pIsComandoAniElseSolider);
		_SoliderPopUpScale.SetMovement(pIsComandoAniElseSolider);
	}
	void SetComandoAnimation (bool pIsComandoAniElseSolider)
	{
		_CamandoPopUp.SetMovement (pIsComandoAniElseSolider);
		_CamandoPopUpScale.SetMovement (pIsComandoAniElseSolider);
	}

	void Update ()
	{
		if (mbActiveProgress) 
		{
			// ao is only assigned when mbActiveProgress is set, so it is never read before a load
			// exists.
			_ProgressBar.fillAmount = ao.progress;
		}

		if(Input.GetMouseButtonDown(0))
		{
			SetInstruction ();
		}
	}
		
}
