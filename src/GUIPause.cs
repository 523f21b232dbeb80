/*
 * Pause screen that freezes gameplay with Time.timeScale = 0, shows the current mission's
 * objective and coin reward, and turns button names received in SetButtonClick into resume, retry,
 * menu, or sub-page actions. Energy, coins, sound and control choices all live in PlayerPrefs, and
 * the energy pips, coin counter and toggle images are redrawn from those keys after each action.
 * Purchases and rewarded videos go through ExternalInterfaceHandler, whose callbacks
 * (InAppPurchase, ShowVideoAds) credit PlayerPrefs. Update drives the scene-load bar, Escape-key
 * back navigation and the stepping of the shown coin count toward the stored one. OnEnable writes
 * _MissionNo before Start parses it, because Unity calls OnEnable ahead of Start on first
 * activation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIPause : GUIItemsManager
{
	
	[SerializeField] private Text         _LevelText;
	[SerializeField] private Text         _FriendText;
	[SerializeField] private Text         _EnemiesText;
	/// <summary>
	/// Filled from LevelHandler objectives, indexed by mission number minus one.
	/// </summary>
	[SerializeField] private Text         Objective;
	
	
	[SerializeField] private Text         _NextEnergyText;
	[SerializeField] private Text         _EarnedCoinsText;
	[SerializeField] private Text         _RefillTimeMinutes;
	[SerializeField] private Text         _RefillTimeSeconds;
	/// <summary>
	/// Holds the level number as text; Start and OnEntry parse it back with int.Parse, so it must
	/// contain an integer string.
	/// </summary>
	[SerializeField] private Text         _MissionNo;
	/// <summary>
	/// Shown when a retry spends energy; AnimateTexture fades and moves it, and OnDisable hides it
	/// and puts it back.
	/// </summary>
	[SerializeField] private Text         _EnergyAnimText;
	[SerializeField] private Text         _TextMissionRewards;

	[SerializeField] private Transform    _GUICamera;
	
	[SerializeField] private GUIScaleTransition[] _GUIScaleTransition;
	
	[SerializeField] private GameObject _MenuBtn;
	[SerializeField] private GameObject _RetryBtn;
	[SerializeField] private GameObject _ResumeBtn;
	
	[SerializeField] private GameObject _EnergyPage;
	[SerializeField] private GameObject _CoinsPage;
	[SerializeField] private GameObject _SettingsPage;

	[SerializeField] private GameObject _MusicOn;
	[SerializeField] private GameObject _MusicOff;
	[SerializeField] private GameObject _SfxOn;
	[SerializeField] private GameObject _SfxOff;

	[SerializeField] private GameObject _ProgressBg;
	
	/// <summary>
	/// False until the first OnEnable completes; later enables repeat the Start setup, because
	/// Start runs only once per component.
	/// </summary>
	private bool mbInitStart = false;


	#region Energy
	/// <summary>
	/// One object per energy pip; SetEnergyBar shows the first Energy-count of them.
	/// </summary>
	[SerializeField] private GameObject[] _Energy;
	private float _TextalphaYpos;
	/// <summary>
	/// Captured in OnEnable and written back into the text's y when the animation is reset.
	/// </summary>
	private float _TextInitialPosY; 

	/// <summary>
	/// Set by a successful Retry so Update runs the energy text animation; cleared in OnDisable.
	/// </summary>
	[SerializeField]
	bool _IsStart = false;
	#endregion

	#region CoisAnimator
	[SerializeField]GameObject _CoinAnimator;
	[SerializeField]GameObject _CoinsBtn;
	[SerializeField]GameObject[] _CoinsImage;

	/// <summary>
	/// The coin count currently displayed, which Update steps toward the stored EarnedCoins value.
	/// </summary>
	int CoinsValue;
	#endregion
	
	//______________________Items:: Note:: An item can either be button or a GameObject ____________
	public GUIItemButton _WatchVideoEnergy;
	public GUIItemButton _RefillEnergy;
	//__________________________________________________________________________________________________
	public static GUIPause instance = null;

	public GUIItemButton _LeftCtrl;
	public GUIItemButton _RightCtrl;
	public GameObject _MissionRewardsTitle;
	public GameObject _Divider2;
	/// <summary>
	/// Authored button positions, captured in Awake before any tutorial shift so the shift can be
	/// undone and never compounds.
	/// </summary>
	private  Vector3 _ResumeBtnPos;
	private  Vector3 _RetryBtnPos;
	
	[SerializeField] private Image _ProgressBar;
	/// <summary>
	/// Set by SetScene; Update reads ao.progress only while this is true, after ao has been
	/// assigned.
	/// </summary>
	private bool                   mbActiveProgress;
	
	private AsyncOperation ao;
	void Awake()
	{
        _ResumeBtnPos = _ResumeBtn.GetComponent<RectTransform>().anchoredPosition3D;
        _RetryBtnPos = _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D;
    }
	
	void Start()
	{
        instance = this;
       
		_GUICamera = _ScreenManager._Handler._EventHandler._GUICamera.transform;
		
		Time.timeScale = 0;
		
		
		// Level 1 maps to index 0; int.Parse throws if the text is not an integer, and the lookup
		// fails if the level exceeds the arrays.
		Objective.text = LevelHandler._Instance._Objectives[int.Parse(_MissionNo.text) - 1];
		// The stored reward is scaled by 100, so a reward of 5 shows "500 COINS".
		_TextMissionRewards.text = ((LevelHandler._Instance._Rewards[int.Parse(_MissionNo.text) - 1]) * 100).ToString() + " COINS";

        // GetInt returns 0 for a missing key, so a player with no tutorial progress counts as in
        // tutorial: menu and reward rows are hidden and the buttons shifted.
        if(PlayerPrefs.GetInt("TutorialSegements") <= 2)
        {
            AdjustBtnsPos();
            _MenuBtn.SetActive(false);
            _TextMissionRewards.gameObject.SetActive(false);
            _MissionRewardsTitle.SetActive(false);
            _Divider2.SetActive(false);
        }
        else
        {
            // Restores the authored layout, undoing a shift made while the tutorial was still
            // running.
            _ResumeBtn.GetComponent<RectTransform>().anchoredPosition3D = _ResumeBtnPos;
            _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = _RetryBtnPos;
        }
       
       
    }

	void OnEnable()
    {
        // Re-arms the click guard each time the page is shown; a successful Retry is the only
        // thing that sets it.
        isAnyBtnClicked = false;

        // Full-screen ads are requested only once the tutorial is past segment 2.
        if (PlayerPrefs.GetInt("TutorialSegements") > 2)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2");
            ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        }

        _TextInitialPosY = _EnergyAnimText.rectTransform.localPosition.y;
        _EarnedCoinsText.text = PlayerPrefs.GetInt("EarnedCoins").ToString();
        // GetLevel is zero-based, and the IraqFlats scene adds 28: GetLevel 2 there gives 3 + 28 =
        // 31.
        int level = _ScreenManager._Handler._CityLevelHandler.GetLevel() + 1;
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == "IraqFlats")
            level += 28;

        _MissionNo.text = level.ToString();
       
		_ResumeBtn.SetActive(true);
		_EnergyPage.SetActive(false);
		_CoinsPage.SetActive(false);
		_SettingsPage.SetActive(false);

		SetEnergyBar();

		// Starts the displayed count equal to the stored one, so the counter does not animate on
		// opening.
		CoinsValue = PlayerPrefs.GetInt("EarnedCoins");

		// Points the refill countdown at this page's texts so InGameTimeHandler writes into them.
		InGameTimeHandler.instance._MinutesText=_RefillTimeMinutes;
		InGameTimeHandler.instance._SecondsText=_RefillTimeSeconds;


		// On a re-enable Start will not run again, so its setup is repeated using the freshly
		// computed level instead of parsing the text.
		if (mbInitStart)
		{
			Time.timeScale = 0;
				
			
			Objective.text = LevelHandler._Instance._Objectives[level - 1];

			_TextMissionRewards.text = ((LevelHandler._Instance._Rewards[level - 1]) * 100).ToString() + " COINS";

            if (PlayerPrefs.GetInt("TutorialSegements") <= 2)
            {
                AdjustBtnsPos();
                _MenuBtn.SetActive(false);
                _TextMissionRewards.gameObject.SetActive(false);
                _MissionRewardsTitle.SetActive(false);
                _Divider2.SetActive(false);
            }
            else
            {
                _ResumeBtn.GetComponent<RectTransform>().anchoredPosition3D = _ResumeBtnPos;
                _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = _RetryBtnPos;
            }
        }
		mbInitStart = true;
	}

	/// <summary>
	/// Offsets are taken from the saved originals, not the current positions, so repeated calls
	/// give the same result: Resume 350 left, Retry 60 right.
	/// </summary>
	void AdjustBtnsPos()
    {
        Vector3 resumePos = _ResumeBtnPos;
        resumePos.x -= 350;
        _ResumeBtn.GetComponent<RectTransform>().anchoredPosition3D = resumePos;

        Vector3 retryPos = _RetryBtnPos;
        retryPos.x += 60;
        _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = retryPos;
    }

	/// <summary>
	/// Reports only this object's own active flag, not whether its parents are active.
	/// </summary>
	public bool CheckEnabledState()
	{
		if (gameObject.activeSelf == true)
			return true;
		else
			return false;
	}

    /// <summary>
    /// Blocks all further clicks after a Retry has restarted the level, until OnEnable clears it.
    /// </summary>
    private bool isAnyBtnClicked = false;
	
	/// <summary>
	/// Dispatches on the button name; unknown names do nothing, and every path ends by refreshing
	/// the sound toggle images.
	/// </summary>
	public override void SetButtonClick(string pName)
	{
		if (isAnyBtnClicked)
			return;

		switch (pName)
		{
			case "Resume":
				Time.timeScale = 1;
				_ScreenManager.LoadScreen("GUIGamePlayCanvas");
				
				break;
			case "Menu":
				// Leaving for the menu with gun 2 and its trail active reverts both settings to
				// gun 1.
				if (PlayerPrefs.GetInt("Gun2TrailEnabled") == 1 && PlayerPrefs.GetInt("GunSelected") == 2)
				{
					PlayerPrefs.SetInt("Gun2TrailEnabled", 0);
					PlayerPrefs.SetInt("GunSelected", 1);
				}

				// Time scale persists across scene loads in Unity, so it is restored before the
				// asynchronous load starts.
				Time.timeScale = 1;
				SetScene("LevelSelection");
				break;
			case "Retry":
				// A retry costs one energy: Energy 3 becomes 2 and the pips are redrawn before
				// gameplay resumes.
				if (PlayerPrefs.GetInt("Energy") >= 1)
				{
					_EnergyAnimText.gameObject.SetActive(true);
					_IsStart = true;
					PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - 1);
					SetEnergyBar();

					Time.timeScale = 1;
					
					_ScreenManager.LoadScreen("GUIGamePlayCanvas");

					// Set before restarting so a second tap during the restart is ignored.
					isAnyBtnClicked = true;
					_ScreenManager._Handler._EventHandler.Reset();
					_ScreenManager._Handler._CityLevelHandler.RestartLevel();
                }
				else
				{
					_EnergyPage.SetActive(true);
					_CoinsPage.SetActive(false);
					_SettingsPage.SetActive(false);

					CheckEnergyPage();
				}
				break;
			case "Coin":
				_CoinsPage.SetActive(true);
				_EnergyPage.SetActive(false);
				_SettingsPage.SetActive(false);
				break;
			case "Settings":
				CheckSoundStatus();
				_SettingsPage.SetActive(true);

				SetControls();
				
				_EnergyPage.SetActive(false);
				_CoinsPage.SetActive(false);
				break;
			case "Energy":
				_EnergyPage.SetActive(true);
				_CoinsPage.SetActive(false);
				_SettingsPage.SetActive(false);
				CheckEnergyPage();
				break;
			// Pressing the shown "on" image stores 0, which CheckSoundStatus then displays as the
			// "off" image; the SFX buttons work the same way.
			case "MusicOn":
				PlayerPrefs.SetInt("Music", 0);
				break;
			case "MusicOff":
				PlayerPrefs.SetInt("Music", 1);
				break;
			case "SFXOn":
				PlayerPrefs.SetInt("SFX", 0);
				break;
			case "SFXOff":
				PlayerPrefs.SetInt("SFX", 1);
				break;
			// Refill sets energy straight to 5 for a flat 5000 coins: 2 energy and 7000 coins give
			// 5 energy and 2000 coins; too few coins opens the coins page, and full energy does
			// nothing.
			case "BuyEnergy":
				if (PlayerPrefs.GetInt("Energy") < 5)
				{
					if (PlayerPrefs.GetInt("EarnedCoins") >= 5000)
					{
						PlayerPrefs.SetInt("Energy", 5);
						PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") - 5000);
						CheckEnergyPage();
					}
					else
					{
						_CoinsPage.SetActive(true);
						_EnergyPage.SetActive(false);
						_SettingsPage.SetActive(false);
					}
				}
				else
				{
					
				}
				break;
			case "EnergyPageClose":

				_EnergyPage.SetActive(false);

				break;
			case "CoinsPageClose":

				_CoinsPage.SetActive(false);

				break;
			case "SettingsPageClose" :
				_SettingsPage.SetActive(false);
				break;
			case "WatchVideoEnergy":
				// Request id "2" matches the energy branch of ShowVideoAds, and the ad is
				// requested only below full energy.
				if (PlayerPrefs.GetInt("Energy") < 5)
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "2", (ShowVideoAds));
				}
				break;
			// Request id "3" matches the coin branch of ShowVideoAds.
			case "WatchVideoCoins":
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "3", (ShowVideoAds));
				break;
			// BuyBtn2 to BuyBtn5 send product ids "1" to "4", which InAppPurchase maps to coin
			// amounts.
			case "BuyBtn2":
				
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", (InAppPurchase));
               
				break;
			case "BuyBtn3":
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", (InAppPurchase));
                break;
			case "BuyBtn4":
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", (InAppPurchase));
                break;
			case "BuyBtn5":
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", (InAppPurchase));
                break;
			case "LeftControls":
				PlayerPrefs.SetInt("Controls", 0);
				SetControls();
				break;
			case "RightControls":
				PlayerPrefs.SetInt("Controls", 1);
				SetControls();
				break;
			default:
				
				break;
		}
		CheckSoundStatus();
	}

	/// <summary>
	/// A Controls value of 0, or a missing key, selects the left layout; any other value selects
	/// the right.
	/// </summary>
	void SetControls()
	{
        if (PlayerPrefs.GetInt("Controls") == 0)
        {
            _LeftCtrl.SetSelected();
            _RightCtrl.SetNormal();
        }

        else
        {
            _LeftCtrl.SetNormal();
            _RightCtrl.SetSelected();
        }
    }

	/// <summary>
	/// Text and button states change only while the energy page is visible, but the energy bar is
	/// redrawn either way.
	/// </summary>
	public void CheckEnergyPage()
	{
		if (_EnergyPage.activeSelf)
		{
			// ACTIVE //

			if (PlayerPrefs.GetInt("Energy") >= 5)
			{
				_NextEnergyText.text = "Energy Full\nGet back to kill";

				_WatchVideoEnergy.SetDisabled();
				_RefillEnergy.SetDisabled();
			}
			else
			{
				_NextEnergyText.text = "Next energy in";

				_WatchVideoEnergy.SetNormal();
				_RefillEnergy.SetNormal();
			}
        }

        // ENERGY BAR

        SetEnergyBar();
	}

	/// <summary>
	/// Pip i is shown when Energy - 1 &gt;= i, that is i &lt; Energy: Energy 3 with five pips shows
	/// pips 0 to 2, and zero energy shows none.
	/// </summary>
	void SetEnergyBar()
	{
		for (int i = 0; i < _Energy.Length; i++)
		{
			if (PlayerPrefs.GetInt("Energy") - 1 >= i)
			{
				_Energy[i].SetActive(true);
			}
			else
			{
				_Energy[i].SetActive(false);
			}
		}
	}

	private void SetScene(string pLevel)
	{
		mbActiveProgress = true;
		
		ao = SceneManager.LoadSceneAsync(pLevel);

		_ProgressBg.SetActive(true);
	}

	/// <summary>
	/// Update keeps running while the time scale is 0; Escape closes the coins, energy or settings
	/// page in that order, and with none open it resumes play.
	/// </summary>
	void Update()
	{
		if (mbActiveProgress == true)
		{
			_ProgressBar.fillAmount = ao.progress;
		}
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (_CoinsPage.activeSelf)
			{
				_CoinsPage.SetActive(false);
			}
			else if (_EnergyPage.activeSelf)
			{
				_EnergyPage.SetActive(false);
			}
			else if (_SettingsPage.activeSelf)
			{
				_SettingsPage.SetActive(false);
			}
			else
			{
				Time.timeScale = 1;
				_ScreenManager.LoadScreen("GUIGamePlayCanvas");
			}
			
		}
		
// While the flag is set, each frame starts a new AnimateTexture coroutine that performs one
// fade-and-move step.
if (_IsStart == true) {
				StartCoroutine (AnimateTexture (0.7f)); 
				int i = 1;
				i += 1;
				if (i >= 30) {
						_Textalpha = 1;

						Debug.Log("StopCoroutine_AnimateTexture");
						StopCoroutine (AnimateTexture (0.1f)); 
						
						_EnergyAnimText.gameObject.SetActive(false);
						Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D; 
							
						temppos.y = _TextInitialPosY;
						_EnergyAnimText.rectTransform.anchoredPosition3D = temppos;
						_IsStart = false;
						 
			}
}

		// The signed gap between stored and displayed coins, read by GetMultiplierValue to pick
		// the step size.
		diff = PlayerPrefs.GetInt("EarnedCoins") - CoinsValue;

		// Moves the display one step toward the stored value each frame: displayed 0 against
		// stored 10000 gives a gap of 10000 and steps of 500.
		if (CoinsValue < PlayerPrefs.GetInt("EarnedCoins"))
		{
			CoinsValue = CoinsValue + GetMultiplierValue();
            
        }
		else if(CoinsValue > PlayerPrefs.GetInt("EarnedCoins"))
		{
			CoinsValue = CoinsValue - GetMultiplierValue();
        }
		_EarnedCoinsText.text = CoinsValue.ToString();
	}

	int diff;
	int multiplierValue;
	bool isCoinChange;

	/// <summary>
	/// Alternates between calls: with isCoinChange set it picks a step from diff and clears the
	/// flag; otherwise a nonzero diff sets the flag and the previous step is returned.
	/// multiplierValue starts at 0, so the very first nonzero gap yields a step of 0 and a new step
	/// is chosen every second frame. A negative diff (display above stored) falls into the first
	/// branch and gives 10; a gap of 30000 gives 2500.
	/// </summary>
	private int GetMultiplierValue()
	{
		if(isCoinChange)
		{
			if (diff < 1000)
			{
				multiplierValue = 10;
			}
			else if (diff == 1000)
			{
				multiplierValue = 100;
			}
			else if (diff > 1000 && diff <= 5000)
			{
				multiplierValue = 500;
			}
			else if (diff > 5000 && diff <= 10000)
			{
				multiplierValue = 500;
			}
			else if (diff > 10000 && diff <= 25000)
			{
				multiplierValue = 1000;
			}
			else if (diff > 25000 && diff <= 100000)
			{
				multiplierValue = 2500;
			}
			else if (diff >= 100000 )
			{
				multiplierValue = 10000;
			}
			isCoinChange = false;
		}
		else
		{
			if(diff!=0)
			isCoinChange = true;
		}

		return multiplierValue;

    }



	float mPrevtime;

  


	private bool _isEntryCompleted = false;
	private bool _isExitCompleted = false;

	/// <summary>
	/// Resets the energy text animation: full alpha, text hidden, y restored and the flag cleared,
	/// so the next retry starts from the initial state.
	/// </summary>
	void OnDisable()
	{
		_Textalpha = 1;
		StopCoroutine (AnimateTexture (0.1f)); 

		_EnergyAnimText.gameObject.SetActive(false);
		Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D; 

		temppos.y = _TextInitialPosY;
		_EnergyAnimText.rectTransform.anchoredPosition3D = temppos;
		_IsStart = false;

	}

	void UpdateCoinsText()
	{
		_EarnedCoinsText.text=PlayerPrefs.GetInt("EarnedCoins").ToString();
	}


	/// <summary>
	/// SoundHandler applies the mute first; Music or SFX at 1 shows the "on" image, at 0 (or
	/// missing) the "off" image, and other values leave the images unchanged.
	/// </summary>
	void CheckSoundStatus()
	{
		SoundHandler.instance.CheckSoundMute();
		
		if (PlayerPrefs.GetInt("Music") == 0)
		{
			_MusicOn.gameObject.SetActive(false);
			_MusicOff.gameObject.SetActive(true);
		}	
		
		if (PlayerPrefs.GetInt("Music") == 1)
		{
			_MusicOn.gameObject.SetActive(true);
			_MusicOff.gameObject.SetActive(false);
		}
		
		
		if (PlayerPrefs.GetInt("SFX") == 0)
		{
			_SfxOn.gameObject.SetActive(false);
			_SfxOff.gameObject.SetActive(true);
		}	
		
		if (PlayerPrefs.GetInt("SFX") == 1)
		{
			_SfxOn.gameObject.SetActive(true);
			_SfxOff.gameObject.SetActive(false);
		}
	}

	float _Textalpha = 1;


    /// <summary>
    /// One step per call, based on unscaled time so it works while paused: alpha drops by 1.2 per
    /// second, and an offset growing by 1.5 per second and capped at 1 is subtracted from the
    /// current y, so the text moves down.
    /// </summary>
    IEnumerator AnimateTexture(float time)
	{
		yield return new WaitForSeconds(0);
		
		_Textalpha += -1.2f * Time.unscaledDeltaTime;
		_Textalpha = Mathf.Clamp01(_Textalpha);
		Color tempcolor = _EnergyAnimText.color;
		tempcolor.a = _Textalpha;
		_EnergyAnimText.color = tempcolor; 

		_TextalphaYpos += 1.5f * Time.unscaledDeltaTime;
		_TextalphaYpos = Mathf.Clamp01(_TextalphaYpos); 
		Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D; 

		temppos.y -= _TextalphaYpos;
		_EnergyAnimText.rectTransform.anchoredPosition3D = temppos;

    }

	/// <summary>
	/// Coins are staggered by 0.08 real seconds each, so 10 coins start over 0.72 seconds.
	/// </summary>
	void PlayCoinAnimations(Vector3 pStartPos, int numberofcoins)
	{
		for (int i = 0; i < numberofcoins; i++)
		{
			StartCoroutine(InstantiateAnimatedCoins(pStartPos, i * 0.08f));
		}
	}


    /// <summary>
    /// Uses realtimeSinceStartup so the wait still advances while this page holds the time scale at
    /// 0.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Clones the hidden template, aims it at the coins button, parents it under the template's
    /// grandparent, and places it at the given world position with the template's scale.
    /// </summary>
    IEnumerator InstantiateAnimatedCoins(Vector3 pStartObj, float time)
	{
		yield return StartCoroutine(WaitForRealSeconds(time));
		
		GameObject go = null;
		go = Instantiate(_CoinAnimator);
		go.GetComponent<CoinAnimatios>()._Target = _CoinsBtn.gameObject;
		go.transform.parent = _CoinAnimator.transform.parent.parent;

		go.transform.position = pStartObj;
		go.transform.localScale = _CoinAnimator.transform.localScale;
		go.SetActive(true);
	}
	
	
	
	
	//_____________________________________Purchase____________________________________________
	
	private void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {

        // Only a "true" status credits anything: consumable ids 1 to 4 add 10000, 25000, 75000 or
        // 100000 coins and animate 10, 15, 20 or 25 coins from _CoinsImage[1] to [4]. The shown
        // count then climbs in Update because CoinsValue lags behind the stored value.
        // Non-consumable results are only logged.
        Debug.Log("InAppPurchase().....Data Received..." + receivedStatus);

        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.InAppConsumable:
                if (receivedStatus == "true")
                {
                    switch (requestedId)
                    {
                        case "1":

                            PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 10000);
                            PlayCoinAnimations(_CoinsImage[1].transform.position, 10);

                            break;
                        case "2":
                            PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 25000);
                            PlayCoinAnimations(_CoinsImage[2].transform.position, 15);
                            break;
                        case "3":
                            PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 75000);
                            PlayCoinAnimations(_CoinsImage[3].transform.position, 20);
                            break;
                        case "4":
                            PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 100000);
                            PlayCoinAnimations(_CoinsImage[4].transform.position, 25);
                            break;
                    }
                   
                }
                else
                {
                   
                }
                break;

            case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                if (receivedStatus == "true")
                {
                    switch (requestedId)
                    {
                        case "1":

                            Debug.Log("InAppNonConsumable: Request 1 completed");
                            break;

                        case "2":

                            Debug.Log("InAppNonConsumable: Request 1 completed");
                            break;

                        case "3":
                            break;
                    }

                   
                }
                else
                {
                    
                }
                break;
            default:
                Debug.Log("InAppPurchase()....Invalid received Data");
                break;

        }
    }
    //____________________________AdsCallBack_____________________________//

    private void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
       
        // For a "true" status, id "2" adds one energy (capped at 5) and refreshes the energy page,
        // and id "3" adds 1000 coins and animates five coins from _CoinsImage[0]; other outcomes
        // only log.
        Debug.Log("ShowVideoAds().....Data Received..." + receivedStatus);
      
        switch (reqType)
        {
            case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
                if (receivedStatus == "true")
                {
                    switch (requestedId)
                    {
                        case "1":
                            Debug.Log("ShowVideoAds: Success");
                            break;
                        case "2":
                            if (PlayerPrefs.GetInt("Energy") < 5)
                            {
                                PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
                            }
                            CheckEnergyPage();
                            break;
                        case "3":
                            PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 1000);
                            PlayCoinAnimations(_CoinsImage[0].transform.position, 5);
                            break;

                    }
                   
                }
                else
                {
                   
                }
                break;
            default:
                Debug.Log("ShowVideoAds()....Invalid received Data");
                break;

        }
    }


	public override void OnEntry()
	{
		// Runs every scale transition in the entry direction, then reloads the objective from the
		// mission number text.
		for (int i = 0; i < _GUIScaleTransition.Length; i++)
		{
			_GUIScaleTransition[i].SetScaleTrans(true, true);	
		}
		

		Objective.text = LevelHandler._Instance._Objectives[int.Parse(_MissionNo.text) - 1];

		_isEntryCompleted = true;
	}

	/**
	 * Animation of GUI's Exit.
	 */
	public override void OnExit()
	{

		// Same transitions as OnEntry, with false as the second argument for the exit direction.
		for (int i = 0; i < _GUIScaleTransition.Length; i++)
		{
			_GUIScaleTransition[i].SetScaleTrans(true, false);	
		}
		
    }
}
