/*
 * Drives the in-game sniper HUD. It reads saved preferences to put the zoom slider and the control
 * set on the left or right, and to show one of two ammo displays. It turns named button events
 * from the base manager into calls on the shared GameHandler's player animation, player control,
 * tutorial and enemy highlight parts. When the level is entered from game over, OnEnable freezes
 * time, disables the buttons and shows a mission briefing until OK or Escape resumes play. Escape
 * and Space on the keyboard mirror the pause and shoot buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUIGamePlay : GUIItemsManager
{
	[SerializeField]
	private GameHandler _Handler;

	//Gui GameObjects
	public GameObject _TargetAim;
	public GameObject _TargetPoint;
	public GameObject _Slider;
	[SerializeField]
	private GUIScaleTransition[] _GUIScaleTransition;
	public Camera _GUICamera;
	public GameObject _AmmoGun1;
	public GameObject _AmmoGun2;
	public GameObject _MissionInfoPage;
    WindMeter _WindMeter;

    public Text _MissionNo;
	public Text _ObjectiveText;
    public Button[] _GuiButtons;

	/// <summary>
	/// Assigned in OnEnable, so it refers to whichever instance was enabled most recently.
	/// </summary>
	public static GUIGamePlay instance;
                                                                        
    public GameObject _LeftControls;
    public GameObject _RightControls;

    bool _isEntryCompleted;
	bool _isExitCompleted;

	/// <summary>
	/// On the first activation Unity calls OnEnable before Start, so the name-based lookups for
	/// _Handler and _GUICamera have already run when this wires the aim widgets, camera and wind
	/// meter into the handler.
	/// </summary>
	void Start ()
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_GamePlay_Success", null);
		_GUICamera.transform.eulerAngles = Vector3.zero;
		SelectGun ();
		_Handler._PlayerAnimation.SetTargetAimButton (_TargetAim,_TargetPoint,_Slider);
		_Handler._PlayerAnimation.SetGuiCamera (_GUICamera);
        // The shoot handler is given this same WindMeter reference, so both read one meter.
        _WindMeter = GetComponent<WindMeter>();
        _Handler._ShootHandler._WindMeter = _WindMeter;
	}

	void OnEnable ()
	{
		instance = this;
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

        // The anchored position is read before re-anchoring so that only x changes and y and z are
        // written back unchanged.
        Vector3 anchorPos = _Slider.GetComponent<RectTransform>().anchoredPosition3D;
        // A missing "Controls" key reads as 0, so the left layout is the default. The slider is
        // pinned to the middle of the left edge at x 76, otherwise to the middle of the right edge
        // at x -76, mirrored inward.
        if (PlayerPrefs.GetInt("Controls") == 0)
        {
            _Slider.GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.5f); 
            _Slider.GetComponent<RectTransform>().anchorMax = new Vector2(0.0f, 0.5f);
            anchorPos.x = 76;
            _Slider.GetComponent<RectTransform>().anchoredPosition3D = anchorPos;

            _LeftControls.SetActive (true);
            _RightControls.SetActive (false);
        }
        else
        {
            _Slider.GetComponent<RectTransform>().anchorMin = new Vector2(1.0f, 0.5f); 
            _Slider.GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, 0.5f);
            anchorPos.x = -76;
            _Slider.GetComponent<RectTransform>().anchoredPosition3D = anchorPos;

            _LeftControls.SetActive (false);
            _RightControls.SetActive (true);
        }


		// These fallbacks find scene objects by name when the inspector fields are empty, and they
		// run before the _Handler uses further down.
		if(_Handler == null)
		{
			_Handler = GameObject.Find ("00 Handler").GetComponent<GameHandler> ();
		}
		if(_GUICamera == null)
		{
			_GUICamera = GameObject.Find ("00 GUICamera").GetComponent<Camera> ();
		}
		if(LevelHandler._Instance.isFromGameOver==true)
		{
			for (int i = 0; i < _GuiButtons.Length;i++)
            {
				_GuiButtons[i].interactable = false;
			}
			_Slider.SetActive (false);
			// Freezing the time scale pauses time-driven gameplay while the briefing is shown; OK
			// and Escape set it back to 1.
			Time.timeScale = 0;
			_MissionInfoPage.SetActive (true);
			
			// Example: GetLevel returning 0 gives mission 1 and objective index 0; in the
			// IraqFlats scene the same level gives mission 29 and index 28, so _Objectives has to
			// hold entries for both ranges.
			int _MissionNumber = _Handler._CityLevelHandler.GetLevel () + 1;
			if (SceneManager.GetActiveScene ().name == "IraqFlats") {
				_MissionNumber += 28;
			}
			_MissionNo.text = "MISSION " + _MissionNumber.ToString ();
			_ObjectiveText.text = LevelHandler._Instance._Objectives [_MissionNumber - 1];
			// Clearing the flag here means the briefing shows only once per return from game over.
			LevelHandler._Instance.isFromGameOver = false;
			SelectGun ();
		}
		else
		{
			_MissionInfoPage.SetActive (false);
			_GUICamera.transform.eulerAngles = Vector3.zero;
		}
		
		_Handler._PlayerAnimation.SetScopeCheckStatus (true);
	}

	//Selecting the gun 
	void SelectGun ()
	{
		if(PlayerPrefs.GetInt ("GunSelected") == 1)
		{
			if(_AmmoGun2.GetComponent<BulletCount>() != null)
			{
				Destroy (_AmmoGun2.GetComponent<BulletCount> ());
			}
			
			_AmmoGun1.SetActive (true);
			_AmmoGun2.SetActive (false);
			if(_AmmoGun1.GetComponent<BulletCount> () == null)
			{
				_AmmoGun1.AddComponent<BulletCount> ();
			}
			BulletCount _BulletCount = _AmmoGun1.GetComponent<BulletCount> ();
			
			// The first two children of the first display are its bullet icons; the second display
			// uses its first five.
			for(int i = 0 ; i < 2; i ++)
			{
				_BulletCount._Bullets [i] = _AmmoGun1.transform.GetChild (i).gameObject;
			}
			
			_BulletCount._BulletCount  = _AmmoGun1.transform.FindChild("BulletCount").GetComponent<Text>();
		}
		else if(PlayerPrefs.GetInt ("GunSelected") == 2)
		{
			if(_AmmoGun1.GetComponent<BulletCount>() != null)
			{
				Destroy (_AmmoGun1.GetComponent<BulletCount> ());
			}
			_AmmoGun1.SetActive (false);
			_AmmoGun2.SetActive (true);
			// The second display's icons and text are assigned only when its BulletCount is newly
			// added.
			if(_AmmoGun2.GetComponent<BulletCount> () == null)
			{
				BulletCount _BulletCount = _AmmoGun2.AddComponent<BulletCount> ();
				for(int i = 0 ; i < 5; i ++)
				{
					_BulletCount._Bullets [i] = _AmmoGun2.transform.GetChild (i).gameObject;
				}
				
				_BulletCount._BulletCount = _AmmoGun2.transform.FindChild("BulletCount").GetComponent<Text>();
			}
		}
		
		_Handler._PlayerAnimation.EnablePlayerGun ();
		
	}
	
	public override void SetButtonClick (string pName)
	{
		// Once every enemy in the level is dead, every click is ignored, Pause and OK included.
		if (_Handler._EventHandler.miEnemiesDeadCount == _Handler._EventHandler.miTotalEnimesLevel)
			return;
		switch (pName)
		{
			case "AimTarget":
				_Handler._PlayerAnimation.SetAimSettlePos (true,true,true);
				break;

			case "Shoot":
				_Handler._PlayerAnimation.SetAnimation (ePlayerAni.shoot);
				break;

			// Tapping either ammo display fires, the same as Shoot.
			case "AmmoGun1":
				_Handler._PlayerAnimation.SetAnimation (ePlayerAni.shoot);			
				break;

			case "AmmoGun2":
				_Handler._PlayerAnimation.SetAnimation (ePlayerAni.shoot);
				break;
			
			case "Pause":
				if (_Handler._GUITutorial != null) _Handler._GUITutorial.SetTutorial(5);
				_ScreenManager.LoadScreen ("GUIPauseCanvas");
				break;
			
			case "Spooter":
				Debug.Log ("Spooter");
				_Handler._HighlightEniemies.SetHighlight (true);
				break;

			// Undoes the game-over briefing set up in OnEnable: it resumes time, re-enables the
			// slider and buttons, and shows the ammo display for the saved gun.
			case "OK":
				Time.timeScale = 1;
				_Slider.SetActive (true);
				_MissionInfoPage.SetActive (false);
				for(int i = 0; i < _GuiButtons.Length; i ++)
				{
					_GuiButtons[i].interactable = true;
				}
				_GUICamera.transform.eulerAngles = Vector3.zero;
				if(PlayerPrefs.GetInt ("GunSelected") == 1)
				{
					_AmmoGun1.SetActive (true);
					_AmmoGun2.SetActive (false);
				}else if(PlayerPrefs.GetInt ("GunSelected") == 2)
				{
					_AmmoGun1.SetActive (false);
					_AmmoGun2.SetActive (true);
				}
				break;
        }
    }

	public override void SetButtonDown(string pName)
	{
		switch (pName)
		{
			case "Slider":
				_Handler._PlayerControl.SetSliderCameraZoom (true);
				break;

			case "LeftArrow":
				_Handler._PlayerControl.SetMovement (true, true);
				break;

			case "RightArrow":
				_Handler._PlayerControl.SetMovement (true, false);
				break;
		}
	}

	public override void SetButtonDown(string pName, int pFingureId)
	{
		switch (pName)
		{
			case "Slider":				
				// The id of the finger touching the slider is passed on, and the Slider release in
				// SetButtonUp resets it to -1.
				_Handler._PlayerControl.SetAvoidFingureID (pFingureId);			
				break;
		}
	}

	public override void SetButtonUp(string pName)
	{
		switch (pName)
		{
			case "Slider":
				_Handler._PlayerControl.SetSliderCameraZoom (false);
				_Handler._PlayerControl.SetAvoidFingureID (-1);
				break;

			case "LeftArrow":
				_Handler._PlayerControl.SetMovement (false, true);
				break;
			
			case "RightArrow":
				_Handler._PlayerControl.SetMovement (false, false);
				break;
		}
	}

	public override void SetButtonDrag(string pName,float pSlideValue,int pFingureID)
	{
		switch (pName)
		{
			case "Slider":
				// While the slider is hidden, as during the briefing, drags do not change the
				// field of view.
				if(_Slider.activeSelf == true)
				{
					_Handler._PlayerControl.SetSniperFieldOfView (pSlideValue);
					_Handler._PlayerControl.SetAvoidFingureID (pFingureID);
				}
				break;
		}

	}

	public void SetCameraAim ()
	{
		if(_Slider.activeSelf == true)
		{
			// Reads the current value from the GUISlider on the slider's second child, so the
			// field of view can be reapplied without a drag.
			_Handler._PlayerControl.SetSniperFieldOfView (_Slider.transform.GetChild(1).GetComponent<GUISlider> ().GetViewPortValue());
		}
	}

	void Update ()
	{
		// Escape acts like OK while the briefing is open and like Pause otherwise. Unlike the
		// buttons, it is not blocked once all enemies are dead.
		if(Input.GetKeyUp(KeyCode.Escape))
		{			
			if(_MissionInfoPage.activeSelf == true)
			{
				Time.timeScale = 1;
				_Slider.SetActive (true);
				_MissionInfoPage.SetActive (false);
				for(int i = 0; i < _GuiButtons.Length; i ++)
				{
					_GuiButtons[i].interactable = true;
				}
				_GUICamera.transform.eulerAngles = Vector3.zero;
				if(PlayerPrefs.GetInt ("GunSelected") == 1)
				{
					_AmmoGun1.SetActive (true);
					_AmmoGun2.SetActive (false);
				}else if(PlayerPrefs.GetInt ("GunSelected") == 2)
				{
					_AmmoGun1.SetActive (false);
					_AmmoGun2.SetActive (true);
				}
			}else
			{
				if (_Handler._GUITutorial != null) _Handler._GUITutorial.SetTutorial(5);
				_ScreenManager.LoadScreen ("GUIPauseCanvas");
			}
		}

		if(Input.GetKeyUp(KeyCode.Space))
		{
			// Space fires without the all-enemies-dead check that SetButtonClick applies.
			_Handler._PlayerAnimation.SetAnimation (ePlayerAni.shoot);
		}
	}

	public override void OnEntry ()
	{
		for(int i = 0; i < _GUIScaleTransition.Length; i ++)
		{
		}
		_isEntryCompleted = true;
	}
	
	public override void OnExit ()
	{
		for(int i = 0; i < _GUIScaleTransition.Length; i ++)
		{
		}
	}
}
