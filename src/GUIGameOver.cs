/*
 * Drives the game-over screen shown after a level. Each time it is shown, it reads the level
 * result from the screen manager's handlers and fills in the mission number, kills, headshots and
 * coin rewards. It then picks which title and buttons appear and where they sit. Button names
 * arriving through SetButtonClick spend or buy energy, restart or advance the level, open the
 * energy, coins and settings pages, and send ad or purchase requests whose callbacks credit energy
 * or coins. Update plays back the shared PlayerPrefs coin total as a counting display, fills the
 * scene-load progress bar, handles the Escape key and runs the short energy-spent text animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GUIGameOver : GUIItemsManager
{
	[SerializeField]
	private Text _EnemiesKilledText, _MissionRewardText, _HeadShotText, _TotalCoinText, Objective, _NextEnergyText, _EarnedCoinsText,_RefillTimeMinutes,_RefillTimeSeconds,_MissionNo,_EnergyAnimText;
	[SerializeField]
	private GameObject _TitleSuccess, _TitleFailed, _NextBtn, _RetryBtn,_killedFriendlyTitle, _Okay, _MenuBtn, _EnergyPage, _CoinsPage, _SettingsPage,_MusicOn, _MusicOff, _SfxOn, _SfxOff,_ProgressBg;
	[SerializeField]
	private GUIScaleTransition[] _GUIScaleTransition;
	[SerializeField]
	private GameObject _CoinAnimator,_CoinsBtn;
   [SerializeField]
   private GameObject[] _Energy, _CoinsImage;
    /// <summary>
    /// Buttons on the energy page; CheckEnergyPage disables both once energy reaches 5.
    /// </summary>
    public GUIItemButton _WatchVideoEnergy,_RefillEnergy;
	/// <summary>
	/// Set in Awake, so other scripts can reach the current game-over screen.
	/// </summary>
	public static GUIGameOver instance;
    /// <summary>
    /// Coin count on screen; Update moves it step by step toward the stored "EarnedCoins" value
    /// instead of jumping straight to it.
    /// </summary>
    int CoinsValue = 0;
	/// <summary>
	/// Alpha and downward offset of the energy-spent text, advanced by AnimateTexture.
	/// </summary>
	private float _Textalpha = 1.0f;
	private float _TextalphaYpos = 0.0f;
	/// <summary>
	/// Starting y of the energy text, captured in CallOnEnable and restored when the animation
	/// ends.
	/// </summary>
	private float _TextInitialPosY;
	/// <summary>
	/// Set when Retry or Next spends energy; while true, Update runs the energy text animation.
	/// </summary>
	bool _IsStart;
	/// <summary>
	/// Frame counter for that animation; Update ends the animation when it reaches 30.
	/// </summary>
	int miStartFrames = 1;
    /// <summary>
    /// Button positions recorded in Start, so the shifts made by AdjustBtnsPos can be undone before
    /// the screen is shown again.
    /// </summary>
    Vector3 _MenuBtnPos, _RetryBtnPos;
    public GUIItemButton _LeftCtrl, _RightCtrl;
    /// <summary>
    /// Blocks every later SetButtonClick once a Retry has gone through; OnEnable clears it. Only
    /// the Retry path sets it.
    /// </summary>
    bool isAnyBtnClicked = false;
    private int tHeadShot, tKilledEnemies;

    [SerializeField]
    private Image _ProgressBar;
    /// <summary>
    /// True once SetScene has begun an async load, so Update may read ao.progress.
    /// </summary>
    private bool mbActiveProgress = false;
    public AsyncOperation ao;

    /// <summary>
    /// Unity calls OnEnable before Start on first activation. This flag makes that first OnEnable
    /// skip CallOnEnable, because Start has not yet recorded the button positions.
    /// </summary>
    private bool mbInitStart=false;
  
  int miClickedMission = 0;
    int miSecondStartIndex = 0;

    private bool _isEntryCompleted, _isExitCompleted;

	void Awake()
	{
		instance = this;
	}
   
	// Use this for initialization
	void Start()
	{
        // Record the layout positions before CallOnEnable can shift the buttons.
        _MenuBtnPos = _MenuBtn.GetComponent<RectTransform>().anchoredPosition3D;
        _RetryBtnPos = _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D;
        CallOnEnable();
    }

    void OnEnable () 
	{
        // Clears the lock set by Retry so the reopened screen accepts clicks again.
        isAnyBtnClicked = false;
        // Asks for a full-screen ad with id "3" each time the screen is enabled; no callback is
        // given, so nothing here reacts to the result.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);


        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;


        // If gun 2 is selected while the "Gun2TrailEnabled" flag is set, clear the flag and select
        // gun 1 again.
        if (PlayerPrefs.GetInt("Gun2TrailEnabled") == 1 && PlayerPrefs.GetInt("GunSelected") == 2)
        {
            PlayerPrefs.SetInt("Gun2TrailEnabled", 0);
            PlayerPrefs.SetInt("GunSelected", 1);
        }
        // On later activations, put the buttons back at their recorded spots first, so the
        // AdjustBtnsPos offsets do not build up over repeated shows.
        if (mbInitStart)
        {
            _MenuBtn.GetComponent<RectTransform>().anchoredPosition3D = _MenuBtnPos;
            _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = _RetryBtnPos;
            CallOnEnable();
        }
        mbInitStart = true;
     }
    /// <summary>
    /// Rebuilds the whole screen from the current level result. It is called from Start on first
    /// show and from OnEnable after that.
    /// </summary>
    void CallOnEnable()
    {
       InGameTimeHandler.instance._MinutesText = _RefillTimeMinutes;
        InGameTimeHandler.instance._SecondsText = _RefillTimeSeconds;
        _TextInitialPosY = _EnergyAnimText.rectTransform.localPosition.y;


        // Mission number is one more than the level handler's value; in the IraqFlats scene it is
        // offset by a further 28, and from 50 on the Next button is hidden.
        int currentMission = _ScreenManager._Handler._CityLevelHandler.GetLevel() + 1;

        Scene activeScene = SceneManager.GetActiveScene();
        if (activeScene.name == "IraqFlats")
        {
            currentMission += 28;
            if (currentMission >= 50)
            {
                _NextBtn.SetActive(false);
            }
        }
        _MissionNo.text = currentMission.ToString();
        // Start with every popup page closed.
        _EnergyPage.SetActive(false);
        _CoinsPage.SetActive(false);
        _SettingsPage.SetActive(false);

        // Start the coin counter at the stored total, so Update has nothing to count until rewards
        // are added.
        CoinsValue = PlayerPrefs.GetInt("EarnedCoins");
        SetEnergyBar();

        bool isSuccess = _ScreenManager._Handler._EventHandler.mbIsCurrentLevelSuccess;
        _TitleSuccess.SetActive(isSuccess);
        _TitleFailed.SetActive (!isSuccess);
     
        // Next is offered only after a success; later branches may still hide it.
        _NextBtn.SetActive(isSuccess);
         // On a failure outside InitCommando, both remaining buttons shift right to fill Next's
         // slot. A success in IraqFlats at mission 50 or above hides Next and shifts the same way.
         // Every other case uses the recorded positions.
         if (!isSuccess && activeScene.name != "InitCommando")
            AdjustBtnsPos();
        else if (activeScene.name == "IraqFlats")
        {
            if (currentMission >= 50)
            {
                _NextBtn.SetActive(false);
                AdjustBtnsPos();
            }
            else
            {
                _MenuBtn.GetComponent<RectTransform>().anchoredPosition3D = _MenuBtnPos;
                _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = _RetryBtnPos;
            }
        }
        else
        {
            _MenuBtn.GetComponent<RectTransform>().anchoredPosition3D = _MenuBtnPos;
            _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = _RetryBtnPos;
        }

		// Rewards are 100 coins per kill and 50 per headshot; for example, 12 kills and 4
		// headshots show 1200, 200 and a total of 1400.
		tKilledEnemies = _ScreenManager._Handler._EventHandler.miEnemiesDeadCount;
        _EnemiesKilledText.text = tKilledEnemies + "/" + _ScreenManager._Handler._EventHandler.miTotalEnimesLevel;
        _MissionRewardText.text = tKilledEnemies*100+" COINS";
        tHeadShot = _ScreenManager._Handler._ShootHandler.GetTotalHeadShot();
        _HeadShotText.text = (tHeadShot*50)+" COINS";
        _TotalCoinText.text = (tKilledEnemies * 100 + tHeadShot * 50).ToString();
        // While "TutorialSegements" is 2 or less, only Okay is shown after a success and only
        // Retry after a failure, and the objective text is hidden.
        if (PlayerPrefs.GetInt("TutorialSegements") <= 2)
        {
            _NextBtn.SetActive(false);
            _RetryBtn.SetActive(false);
            _MenuBtn.SetActive(false);
            _Okay.SetActive(true);
            Objective.gameObject.SetActive(false);
            if (!isSuccess)
            {
                _Okay.SetActive(false);
                _RetryBtn.SetActive(true);
            }
            

        }

        //Objective Text
        if (!isSuccess)
        {
            Objective.text = LevelHandler._Instance._Objectives[currentMission - 1];
        }
        else
        {
            Objective.text = LevelHandler._Instance._Objectives[currentMission];
            // When "CurrentLevel" is 28 or more, "EnvironmentSelected" is set to 1.
            if (PlayerPrefs.GetInt("CurrentLevel") >= 28)
            {
                PlayerPrefs.SetInt("EnvironmentSelected", 1);
            }
                int unlocklevel = currentMission+1;
            
            PlayerPrefs.SetInt("Level"+unlocklevel, 1);

            StartCoroutine(ShowCoinAnimation());
        }
	}
    /// <summary>
    /// Adds the headshot coins, then after half a second the kill coins, each paired with a burst
    /// of flying coins. CoinsValue is reset to the old total first, so Update counts up through
    /// both additions.
    /// </summary>
    IEnumerator ShowCoinAnimation() {

        yield return new WaitForSeconds(0.0f);

        CoinsValue = PlayerPrefs.GetInt("EarnedCoins");
        if (tHeadShot>0) {
            PlayCoinAnimations(_HeadShotText.gameObject.transform.position, 5);
        }
             PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + (tHeadShot * 50));
         yield return new WaitForSeconds(0.5f);
        PlayCoinAnimations(_MissionRewardText.gameObject.transform.position, 15);
        PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + (tKilledEnemies * 100));
    }
    /// <summary>
    /// Shifts Menu 90 units right and Retry 140 right from wherever they are now; callers restore
    /// the recorded positions first, or repeated calls would keep shifting.
    /// </summary>
    void AdjustBtnsPos()
    {
        Vector3 Temp = _MenuBtn.GetComponent<RectTransform>().anchoredPosition3D;
        Temp.x += 90;
        _MenuBtn.GetComponent<RectTransform>().anchoredPosition3D = Temp;
        Temp = _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D;
        Temp.x += 140;
        _RetryBtn.GetComponent<RectTransform>().anchoredPosition3D = Temp;

    }
	/// <summary>
	/// Reports only this object's own active flag, not whether it is active in the hierarchy.
	/// </summary>
	public bool CheckEnabledState()
	{
		if (this.gameObject.activeSelf)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Handles a button press by name. Unknown names do nothing, and the sound toggles are
	/// refreshed after every handled press.
	/// </summary>
	public override void SetButtonClick(string pName)
	{ 
        if (isAnyBtnClicked)
            return;
        switch (pName)
		{
            case "Retry":
                {
                    
                    // Retry costs one energy. It plays the spent-energy text, loads the gameplay
                    // screen, then resets the event handler and restarts the level. With no
                    // energy, the energy page opens instead.
                    if (PlayerPrefs.GetInt("Energy") >= 1)
                    {
                        
                        _EnergyAnimText.gameObject.SetActive(true);
                        _IsStart = true;
                        LevelHandler._Instance.isFromGameOver = true;
                        PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - 1);
                        SetEnergyBar();
                        _ScreenManager.LoadScreen("GUIGamePlayCanvas");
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

                }
			break;

			case "Menu":
			
                SetScene("LevelSelection");

			break;

			case "Next":
                // Next also costs one energy. When "CurrentLevel" is 28, the gameplay screen is
                // not loaded here, but the event reset and NextLevel still run.
                if (PlayerPrefs.GetInt("Energy") >= 1)
                {
                    _EnergyAnimText.gameObject.SetActive(true);
                    _IsStart = true;
                    LevelHandler._Instance.isFromGameOver = true;
                    PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - 1);
                    SetEnergyBar();
                    int currentLvl = PlayerPrefs.GetInt("CurrentLevel");
                    
                    if (currentLvl != 28)
                    {
                        _ScreenManager.LoadScreen("GUIGamePlayCanvas");
                    }
                        _ScreenManager._Handler._EventHandler.Reset();
                    _ScreenManager._Handler._CityLevelHandler.NextLevel();
                }
                else {
                    _EnergyPage.SetActive(true);
                    _CoinsPage.SetActive(false);
                    _SettingsPage.SetActive(false);
                    CheckEnergyPage();

                }
			

			break;

			case "OkayTutorial":
			// Uses the older Application.LoadLevel API to load the InitCommando scene.
			Application.LoadLevel("InitCommando");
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

			// The "On" buttons store 0 and the "Off" buttons store 1. CheckSoundStatus, which runs
			// at the end, then swaps which toggle object is visible.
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

			case "BuyEnergy":

			// Energy can only be bought while it is below 5. The purchase costs 5000 coins and
			// sets energy to 5 no matter how much is left; with too few coins, the coins page
			// opens instead.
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
				//This button will be disabled
			}
			break;

			case "EnergyPageClose":
			_EnergyPage.SetActive(false);
			break;

			case "CoinsPageClose":
			_CoinsPage.SetActive(false);
			break;

			case "SettingsPageClose":
			_SettingsPage.SetActive(false);
			break;

			// The request ids pair each button with a callback case: video "2" adds energy and
			// video "3" adds coins in ShowVideoAds, and purchase ids "1" to "4" choose the coin
			// pack in InAppPurchase.
			case "WatchVideoEnergy":
			if (PlayerPrefs.GetInt("Energy") < 5)
			{
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "2", ShowVideoAds);
                }
			break;

			case "WatchVideoCoins":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "3", ShowVideoAds);
                break;

			case "BuyBtn2":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", InAppPurchase);
                break;

			case "BuyBtn3":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", InAppPurchase);
                break;

			case "BuyBtn4":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", InAppPurchase);
                break;

			case "BuyBtn5":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", InAppPurchase);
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
    /// "Controls" 0 marks the left layout as selected; any other value marks the right one.
    /// </summary>
    void SetControls(){
        if (PlayerPrefs.GetInt("Controls") == 0)
        {
            _LeftCtrl.SetSelected();
            _RightCtrl.SetNormal();
        }
        else {
            _LeftCtrl.SetNormal();
            _RightCtrl.SetSelected();
        }
}
	/// <summary>
	/// Updates the page text and the video and refill buttons only while the energy page is open,
	/// but always redraws the energy bar.
	/// </summary>
	public void CheckEnergyPage()
	{
		if (_EnergyPage.activeSelf)
		{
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
            SetEnergyBar();

    }
     /// <summary>
     /// Shows one icon per point of energy. With energy 3 and five icons, indices 0 to 2 are shown
     /// and 3 and 4 are hidden; energy 0 hides them all.
     /// </summary>
     void SetEnergyBar()
    {
        for (int i = 0; i < _Energy.Length; i++)
        {
            if ((PlayerPrefs.GetInt("Energy") - 1)  >= i)
            {
                _Energy[i].SetActive(true);
            }
            else
            {
                _Energy[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Starts loading the scene in the background and shows the progress background; Update copies
    /// ao.progress into the bar each frame.
    /// </summary>
    public void SetScene(string pLevel) {
        mbActiveProgress = true;
        ao = SceneManager.LoadSceneAsync(pLevel);
        _ProgressBg.SetActive(true);
    }
    void Update ()
	{
        if (mbActiveProgress)
        {
            _ProgressBar.fillAmount = ao.progress;
        }
        // Escape closes the first open page, checking coins, then energy, then settings; if none
        // is open it returns to LevelSelection.
        if(Input.GetKeyUp(KeyCode.Escape)){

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
            else {
                SetScene("LevelSelection");
            }
        }
        // StartCoroutine runs once per frame while the flag is set, and each run applies one step
        // of fade and drift. After 29 frames the text is hidden, its alpha value reset and its y
        // restored.
        if (_IsStart) {
            StartCoroutine("AnimateTexture", 0.7f);
            miStartFrames++;
            if (miStartFrames>=30)
            {
                miStartFrames = 1;
                _Textalpha = 1.0f;
                _IsStart = false;
                StopCoroutine("AnimateTexture");
                _EnergyAnimText.gameObject.SetActive(false);
                Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D;
                temppos.y = _TextInitialPosY;
                _EnergyAnimText.rectTransform.anchoredPosition3D = temppos;
                
            }
        }
        // The counter moves toward the stored total by GetMultiplierValue; that value is
        // negative-diff aware only through the under-1000 branch, so it counts down in steps of
        // 10.
        if (CoinsValue < PlayerPrefs.GetInt("EarnedCoins"))
        {
            CoinsValue += GetMultiplierValue();
        }
        else if (CoinsValue > PlayerPrefs.GetInt("EarnedCoins"))
        {
            CoinsValue -= GetMultiplierValue();
        }
        _EarnedCoinsText.text = CoinsValue.ToString();
    }
    int multiplierValue;
    int diff;
    bool isCoinChange;
    /// <summary>
    /// Picks the counter step from the remaining gap. A new step is worked out only on every second
    /// call while the gap is nonzero, and the call in between reuses the last one. Before any step
    /// is set, that reused value is 0. For example, a gap of 3000 gives steps of 500, and a gap of
    /// 800 gives steps of 10.
    /// </summary>
    int GetMultiplierValue() { 
        diff= PlayerPrefs.GetInt("EarnedCoins")- CoinsValue;
        if (isCoinChange)
        {
            if (diff < 1000)
                multiplierValue = 10;
            else if (diff == 1000)
                multiplierValue = 100;
            else if (diff > 1000 && diff <= 5000)
                multiplierValue = 500;
            else if (diff > 5000 && diff <= 10000)
                multiplierValue = 500;
            else if (diff > 10000 && diff <= 25000)
                multiplierValue = 1000;
            else if (diff > 25000 && diff <= 100000)
                multiplierValue = 2500;
            else if (diff >= 100000)
                multiplierValue = 10000;

            isCoinChange = false;

        }
        else if(diff!=0)
        {
            isCoinChange = true;
        }
        return multiplierValue;
    }
    /// <summary>
    /// Does one animation step after a zero-length wait. Alpha drops by 1.2 per second, clamped to
    /// 0..1. The drift speed grows by 1.5 per second up to 1, and that amount is taken from the
    /// text's y each step.
    /// </summary>
    IEnumerator AnimateTexture(float time)
	{
		yield return new WaitForSeconds(0f);
		_Textalpha += (-1.2f * Time.deltaTime);
		_Textalpha = Mathf.Clamp01(_Textalpha);
		Color tempcolor = _EnergyAnimText.color;
		tempcolor.a = _Textalpha;
		_EnergyAnimText.color = tempcolor;

		_TextalphaYpos += (1.5f * Time.deltaTime);
		_TextalphaYpos = Mathf.Clamp01(_TextalphaYpos);
		Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D;
		temppos.y -= _TextalphaYpos;
		_EnergyAnimText.rectTransform.anchoredPosition3D = temppos;
	}
	/// <summary>
	/// Starts one coroutine per coin, spaced 0.08 s apart; 5 coins launch at 0, 0.08, 0.16, 0.24
	/// and 0.32 s.
	/// </summary>
	void PlayCoinAnimations(Vector3 pStartPos,int numberofcoins)
	{
		for (int i = 0; i < numberofcoins; i++)
		{
			StartCoroutine(InstantiateAnimatedCoins(pStartPos, i * .08f));


		}
	}
	/// <summary>
	/// Clones the inactive coin template, aims it at the coins button, and parents it to the
	/// template's grandparent. It takes the given world position and the template's scale before
	/// being switched on.
	/// </summary>
	IEnumerator InstantiateAnimatedCoins(Vector3 pStartObj, float time)
	{

		yield return new WaitForSeconds(time);
		GameObject go = null;
		go = (GameObject)Instantiate(_CoinAnimator);
		go.GetComponent<CoinAnimatios>()._Target = _CoinsBtn.gameObject;
		go.transform.parent = _CoinAnimator.transform.parent.parent;
		go.transform.position = pStartObj;
		go.transform.localScale = _CoinAnimator.transform.localScale;
		go.SetActive(true);
	}

	/// <summary>
	/// Writes the stored total directly, skipping the counting animation in Update.
	/// </summary>
	void UpdateCoinsText()
	{
		_EarnedCoinsText.text = PlayerPrefs.GetInt("EarnedCoins").ToString();
	}
	/// <summary>
	/// Each toggle pair is set only for the values 0 and 1; any other stored value leaves it as it
	/// was.
	/// </summary>
	private void CheckSoundStatus()
	{

        SoundHandler.instance.CheckSoundMute();
        //Music On/Off
        if (PlayerPrefs.GetInt("Music")==0)
        {
            _MusicOn.gameObject.SetActive(false);
            _MusicOff.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Music")==1)
        {
            _MusicOn.gameObject.SetActive(true);
            _MusicOff.gameObject.SetActive(false);
        }
        // SFX On/Off
        if (PlayerPrefs.GetInt("SFX")==0)
        {
            _SfxOn.gameObject.SetActive(false);
            _SfxOff.gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("SFX")==1)
        {
            _SfxOn.gameObject.SetActive(true);
            _SfxOff.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Callback for purchase requests; only a status of exactly "true" counts as success.
    /// Consumable ids "1" to "4" add 10000, 25000, 75000 or 100000 coins and fly coins from the
    /// matching _CoinsImage entry. Non-consumable results are only logged.
    /// </summary>
    private void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {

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

    /// <summary>
    /// Callback for video ad requests; only a "true" status rewards. Id "2" adds one energy while
    /// below 5 and refreshes the energy page. Id "3" adds 1000 coins and flies five coins from
    /// _CoinsImage[0].
    /// </summary>
    private void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {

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
                          
                            if (PlayerPrefs.GetInt("Energy")<5)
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
    /// <summary>
    /// Starts every scale transition with its second argument true, then marks entry as complete
    /// without waiting for them to finish.
    /// </summary>
    public override void OnEntry()
    {
        for (int i = 0; i < _GUIScaleTransition.Length; i++)
        {
            _GUIScaleTransition[i].SetScaleTrans(true, true);
        }
        _isEntryCompleted = true;
    }

    /// <summary>
    /// Starts every scale transition with its second argument false; _isExitCompleted is not set
    /// here.
    /// </summary>
    public override void OnExit()
    {
        for (int i = 0; i < _GUIScaleTransition.Length; i++)
        {
            _GUIScaleTransition[i].SetScaleTrans(true, false);
        }
    }
}
