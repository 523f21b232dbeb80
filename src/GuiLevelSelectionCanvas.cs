/*
 * Runs the level-selection menu. It shows a row of level buttons backed by PlayerPrefs flags named
 * "Level" plus a number, an energy counter that gates entering a level, a coin counter, side pages
 * for energy, coins, settings and guns, and the callbacks for video ads and in-app purchases.
 * Every button reaches SetButtonClick by name: a numeric name selects a mission and refreshes its
 * panel and highlight, while "Enter" spends one energy, picks the environment scene from the
 * mission number and starts an async load whose progress Update draws. PlayerPrefs is the shared
 * state: handlers write coins, energy, unlocks and gun choice there, and the display helpers read
 * them back. Update also eases the shown coin count toward the stored total and plays the fading
 * energy text after Enter.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

    /// <summary>
    /// Level menu controller; instance is set in Awake, and all button input arrives through the
    /// SetButtonClick override.
    /// </summary>
    public class GuiLevelSelectionCanvas : GUIItemsManager
   {
        /// <summary>
        /// The two control-layout buttons; SetControls selects the left one when the "Controls"
        /// pref is 0 and the right one for any other value.
        /// </summary>
        public GUIItemButton _LeftCtrl;
        public GUIItemButton _RightCtrl;
        #region PUBLIC :
        /// <summary>
        /// Assigned in Awake, so it refers to whichever menu ran Awake most recently.
        /// </summary>
        public static GuiLevelSelectionCanvas instance;
        #endregion

        #region SERIALIZABLE :
        /// <summary>
        /// _CoinAnimator is the template cloned once per flying coin in InstantiateAnimatedCoins,
        /// and _CoinsBtn is the target handed to each clone.
        /// </summary>
        [SerializeField]
        private
        GameObject _CoinAnimator,_CoinsBtn;
        /// <summary>
        /// Start points for flying coins: index 0 is used for the video coin reward and indexes 1
        /// to 4 for consumable purchase ids "1" to "4".
        /// </summary>
        [SerializeField]
        GameObject[] _CoinsImage;
        /// <summary>
        /// Popup offered for gun 2 when it is neither bought nor on trial; while it is open the
        /// M24_Gun child of _Gun2Holder is hidden.
        /// </summary>
        public GameObject _PurchasePanel;
        #region UI PAGES
        /// <summary>
        /// Scrolling map of level buttons; its anchored x is restored from the "CameraPosX" pref in
        /// Start.
        /// </summary>
        [SerializeField]
        private
            RectTransform _Maps;
        [SerializeField]
        private
            Transform _ProgressLine;
        /// <summary>
        /// Filled from the async load progress, which runs from 0 to 1.
        /// </summary>
        [SerializeField]
        private
           Image _ProgressBar;

        [SerializeField]
        private
            GameObject _ProgressBg;
        #region MAPS PAGE 1.0
        [SerializeField]
        private
            GameObject _UnlockedPanel, _LockedPanel, _GunBtns, _BottomButtons, _Gun1Btn, _Gun2Btn, _Gun1Holder, _Gun2Holder,_WatchVideoBtn;
        [SerializeField]
        private
            GameObject  _EnergyPage, _CoinsPage, _SettingsPage, _GunsPage;
        [SerializeField]
        GameObject _MusicOn, _MusicOff, _SfxOn, _SfxOff;
        [SerializeField]
        Text _TextObjective, _TextObjectiveOnLoad, _TextMissionCount, _TextMissionRewards, _CoinsValue,_WatchVideoText,_LockText,_NextEnergyText,_RefillTimeMinutes,_RefillTimeSeconds,_LevelText,_EnergyAnimText,_Gun1Text,_Gun2Text,_TrailLeftText;
        /// <summary>
        /// One-based number of the mission the player has chosen; numbers above maxLevelsIn1 belong
        /// to the second environment.
        /// </summary>
        [SerializeField]
        int miClickedMission;
        /// <summary>
        /// Energy icons; SetEnergyBar shows the first "Energy" of them and hides the rest.
        /// </summary>
        [SerializeField]
        private GameObject[] _Energy;
        /// <summary>
        /// Element i is the button for level i + 1; child 1 of each button is the lock overlay that
        /// CheckLockStatus toggles.
        /// </summary>
        [SerializeField]
        private
           GUIItemButton[] _LevelNo;
        public GUIItemButton _WatchVideoEnergy,_RefillEnergy;
        /// <summary>
        /// Indexed by the level number inside its environment minus one, so both environments read
        /// the same entries; mission 31 reads index 2, as mission 3 does.
        /// </summary>
        [SerializeField]
        int[] _EnemyStrengthInLevel;
        /// <summary>
        /// Highest one-based level whose pref equals 1, as found by CheckLockStatus; Start indexes
        /// _LevelNo with it minus one, so it must be at least 1.
        /// </summary>
        [SerializeField]
        private int _lastUnlockedLevel;
        /// <summary>
        /// Null until SetScene starts a load; Update reads it only once mbActiveProgress is true.
        /// </summary>
        AsyncOperation ao;
        int[] _Stablity, _Zoom, _Reload, _Range, _ClipSize;
        /// <summary>
        /// Coin count shown on screen; it trails the "EarnedCoins" pref and Update steps it toward
        /// that pref each frame.
        /// </summary>
        int CoinsValue;
        private bool   isUpdateCoins = false;
        #endregion
        Vector3 mMapsPos;
        /// <summary>
        /// Number of missions in the first environment; missions 1 to 28 load "BrokenCity" and
        /// later ones load "IraqFlats".
        /// </summary>
        private int maxLevelsIn1 = 28;
        
        #endregion
        #endregion

        #region PRIVATE :
        /// <summary>
        /// Set after the first accepted Enter so later presses neither spend more energy nor start
        /// a second load.
        /// </summary>
        bool mbLoadLevelOnce = false;
        int miSelectedLevel;
        string msSelectedScene;
        /// <summary>
        /// Becomes 28 when the "EnvironmentSelected" pref is 1.
        /// </summary>
        int miSecondStartIndex = 0;
        bool mbActiveProgress=false;
        /// <summary>
        /// diff, multiplierValue and isCoinChange are the state of GetMultiplierValue;
        /// multiplierValue keeps its value between calls and is returned again on alternate frames.
        /// </summary>
        int diff=0;
        int multiplierValue=0;
        bool isCoinChange=false;
        /// <summary>
        /// _Textalpha and _TextalphaYpos drive the fade and drift of _EnergyAnimText;
        /// _TextInitialPosY is its resting y, captured in Start and restored when the fade ends.
        /// </summary>
        float _Textalpha=1.0f;
        float _TextalphaYpos = 0f;
        float _TextInitialPosY;
        bool _IsStart;
        /// <summary>
        /// Successful level-unlock videos watched so far; the second success unlocks the mission
        /// and resets the count to 0.
        /// </summary>
        int _WatchVideoCount=0;

        #endregion

        #region UNITY CALLBACKS :
        /// <summary>
        /// Writes first-launch defaults before Init reads prefs, then sends the player to the
        /// tutorial scene if it has not been completed.
        /// </summary>
        void Awake()
        {
            InitPlayerPrefs();
            Init();
            // The Enter handler stores 1 here when the mission it loads belongs to the second
            // environment.
            if (PlayerPrefs.GetInt("EnvironmentSelected") == 1)
            {
                miSecondStartIndex = 28;
            }
            instance = this;
        }
        /// <summary>
        /// PlayerPrefs.GetInt returns 0 for a missing key, so on first launch "IsInitTutorial"
        /// reads 0 and the tutorial scene loads; Start later replaces the miClickedMission set
        /// here.
        /// </summary>
        private void Init()
        {
            miClickedMission=miSecondStartIndex + LevelHandler._Instance.GetLevel();
            if (PlayerPrefs.GetInt("IsInitTutorial") == 0)
            {
                // LoadScene takes effect on a later frame, so the pref write after it still runs
                // in this call.
                SceneManager.LoadScene("InitCommando");
                PlayerPrefs.SetInt("TutorialSegements", 0);
            }
        }
        /// <summary>
        /// The "InitGame" key marks that the defaults were written, so they are applied once per
        /// install: five energy, music and SFX on, level 1 unlocked and gun 1 selected.
        /// </summary>
        void InitPlayerPrefs()
        {
            if (!PlayerPrefs.HasKey("InitGame"))
            {
                PlayerPrefs.SetInt("InitGame", 1);
                PlayerPrefs.SetInt("CurrentLevel", 1);
                PlayerPrefs.SetInt("Music", 1);
                PlayerPrefs.SetInt("SFX", 1);
                PlayerPrefs.SetInt("Level1", 1);
                PlayerPrefs.SetInt("Energy", 5);
                // 10 * 60 gives 600 seconds; EnergyTime is stored as a DateTime string five
                // minutes ahead of now.
                PlayerPrefs.SetInt("RemainingTime", 10 * 60);
                PlayerPrefs.SetString("EnergyTime", System.DateTime.Now.AddMinutes(5).ToString());
                PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun1);
            }
        }
        
        /// <summary>
        /// Resets the menu to its map view, sends analytics events, restores the map scroll and
        /// selects the highest unlocked level.
        /// </summary>
        void Start()
        {
            ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

            // The pref key doubles as a once-only guard, so the first-menu event is sent only once
            // per install while the per-session event below is sent on every Start.
            if (!PlayerPrefs.HasKey("Session_FirstMainMenu_Success"))
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_FirstMainMenu_Success", null);
                PlayerPrefs.SetInt("Session_FirstMainMenu_Success", 1);
            }
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_MainMenu_Success", null);

            // Gives InGameTimeHandler the two Text fields for the energy refill countdown.
            InGameTimeHandler.instance ._MinutesText = _RefillTimeMinutes;
            InGameTimeHandler.instance._SecondsText = _RefillTimeSeconds;
            // Starting CoinsValue at the stored total means Update has no gap to animate on entry.
            CoinsValue = PlayerPrefs.GetInt("EarnedCoins");
            _TextInitialPosY = _EnergyAnimText.rectTransform.localPosition.y;
            _CoinsValue.text = PlayerPrefs.GetInt("EarnedCoins").ToString();
            _EnergyPage.SetActive(false);
            _CoinsPage.SetActive(false);
            _SettingsPage.SetActive(false);
            _GunsPage.SetActive(false);
            _PurchasePanel.SetActive(false);

            // Reactivates the M24_Gun child in case the purchase popup left it hidden.
            _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(true);
            _GunBtns.SetActive(false);
            _BottomButtons.SetActive(true);
            // Must run before the uses of _lastUnlockedLevel below, because it sets that field
            // from the level prefs.
            CheckLockStatus();
            SetEnergyBar();
            CheckSoundStatus();
            _ProgressBar.fillAmount = 0;
            // Any mission chosen in Init is replaced by the highest unlocked level.
            miClickedMission = _lastUnlockedLevel;
            mMapsPos = _Maps.anchoredPosition;
            // "CameraPosX" is written by the Enter handler; without it the map x is taken from the
            // parent of the highest unlocked level's button.
            if (PlayerPrefs.HasKey("CameraPosX"))
            {
                mMapsPos.x = PlayerPrefs.GetFloat("CameraPosX");
            }
            else
            {
                mMapsPos.x = _LevelNo[_lastUnlockedLevel - 1].transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition.x;
            }
            _Maps.anchoredPosition = mMapsPos;
            // Passing _lastUnlockedLevel - 1 matches miClickedMission - 1 here, which
            // SetReqPrtiesInMission needs because its text lookups use miClickedMission.
            SetReqPrtiesInMission(_lastUnlockedLevel - 1);
            _LevelNo[_lastUnlockedLevel-1].SetSelected();
        }
        #endregion

        #region PUBLIC FUNCTION :
        /// <summary>
        /// Routes every menu button by name. Names not listed must be mission numbers, because the
        /// default case passes them to int.Parse, which throws on non-numeric text.
        /// CheckSoundStatus runs after every case, so sound icons always reflect the prefs once a
        /// click is handled.
        /// </summary>
        public override void SetButtonClick(string pName)
        {

            switch (pName)
            {
                case "Enter":
                    // Enter needs at least one energy; with none, the energy page opens instead.
                    if (PlayerPrefs.GetInt("Energy") >= 1)
                    {
                        if (!mbLoadLevelOnce)
                        {
                            _EnergyAnimText.gameObject.SetActive(true);
                            _IsStart = true;
                            // The mission number decides the scene: mission 12 loads "BrokenCity"
                            // level 12, and mission 31 loads "IraqFlats" level 31 - 28 = 3.
                            if (miClickedMission <= maxLevelsIn1)
                            {
                                SetLevelActive("BrokenCity", miClickedMission);
                                PlayerPrefs.SetInt("EnvironmentSelected", 0);
                            }
                            else
                            {
                                SetLevelActive("IraqFlats", miClickedMission - maxLevelsIn1);
                                PlayerPrefs.SetInt("EnvironmentSelected", 1);
                            }
                            
                            // CurrentLevel stores the global mission number, not the level inside
                            // its environment.
                            PlayerPrefs.SetInt("CurrentLevel", miClickedMission);
                            // The stored map position comes from the highest unlocked level's
                            // parent and is saved negated, not from the mission being entered.
                            mMapsPos = _LevelNo[_lastUnlockedLevel - 1].transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition;
                            PlayerPrefs.SetFloat("CameraPosX", -mMapsPos.x);
                            // One energy is spent per accepted Enter; SetEnergyBar then hides one
                            // icon.
                            PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") - 1);
                            SetEnergyBar();
                            mbLoadLevelOnce = true;
                        }
                    }
                    else
                    {
                        _EnergyPage.SetActive(true);
                        CheckEnergyPage();
                    }
                    break;
                // Clearing the tutorial flag makes Init load the tutorial scene right away.
                case "TempRestart":
                    PlayerPrefs.SetInt("IsInitTutorial", 0);
                    Init();
                    break;
                case "Currency":
                    Debug.Log("No Action For :" + pName);
                    break;
                case "Upgrade":
                    Debug.Log("No Action For :" + pName);
                    break;
                case "Guns":
                    _GunsPage.SetActive(true);
                    _GunBtns.SetActive(true);
                    _BottomButtons.SetActive(false);
                    _Maps.gameObject.SetActive(false);
                    _PurchasePanel.SetActive(false);
                    _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(true);
                    // The holder matching the saved gun is shown; a "GunSelected" value other than
                    // Gun1 or Gun2 leaves both holders as they are until UpdateGunsStatus resets
                    // it to Gun1.
                    if (PlayerPrefs.GetInt("GunSelected") == (int)eGUN_SELECTION.Gun1)
                    {
                        _Gun1Holder.SetActive(true);
                        _Gun2Holder.SetActive(false);
                    }
                    else if (PlayerPrefs.GetInt("GunSelected") == (int)eGUN_SELECTION.Gun2)
                    {
                        _Gun1Holder.SetActive(false);
                        _Gun2Holder.SetActive(true);
                    }
                    UpdateGunsStatus();
                    SetGunBtnStatus();
                    break;

                case "EquipGun1":
                    PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun1);
                    UpdateGunsStatus();
                    break;
                // Gun 2 can be equipped when bought; a coin or video trial also equips it, and
                // otherwise the purchase popup opens with the gun model hidden behind it.
                case "EquipGun2":
                    if (PlayerPrefs.GetInt("Gun2Unlocked") == 1)
                    {
                        PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun2);
                        UpdateGunsStatus();
                    }
                    else if (PlayerPrefs.GetInt("Gun2TrailEnabled") == 1)
                    {
                        EquipGun2();
                    }
                    else
                    {
                        _PurchasePanel.SetActive(true);
                        _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(false);
                    }
                    break;
                case "Gun2Purchase":
                    // The result arrives in InAppPurchase, where non-consumable id "1" unlocks gun
                    // 2.
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", InAppPurchase);
                                     break;
                // The coin trial costs 1000 coins and is skipped silently when the player has
                // fewer; Update then counts the shown coins down toward the new total.
                case "Gun2TrailBuy":
                    if (PlayerPrefs.GetInt("EarnedCoins") >= 1000)
                    {
                        PlayerPrefs.SetInt("Gun2TrailEnabled", 1);
                        PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun2);
                        PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") - 1000);
                        UpdateGunsStatus();
                        _PurchasePanel.SetActive(false);
                        _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(true);
                    }
                    break;
                case "Gun2TrailWatchVideo":
                    //ShowVideoAds
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "4", ShowVideoAds);
                    break;
                // Closing the popup restores the M24_Gun model hidden while it was open.
                case "PurchasePopUpClose":
                    _PurchasePanel.SetActive(false);
                    _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(true);
                    break;
                case "Gun1_Btn":
                    _Gun1Holder.SetActive(true);
                    _Gun2Holder.SetActive(false);
                    UpdateGunsStatus();
                    SetGunBtnStatus();
                    break;
                case "Gun2_Btn":
                    _Gun2Holder.SetActive(true);
                    _Gun1Holder.SetActive(false);
                    UpdateGunsStatus();
                    SetGunBtnStatus();
                    break;





                // Each side page hides the others, so at most one of the four is open after these
                // cases.
                case "Coin":
                    _CoinsPage.SetActive(true);
                    _EnergyPage.SetActive(false);
                    _SettingsPage.SetActive(false);
                    _GunsPage.SetActive(false);
                    break;
                case "Settings":
                    CheckSoundStatus();
                    _SettingsPage.SetActive(true);
                    SetControls();
                    _EnergyPage.SetActive(false);
                    _CoinsPage.SetActive(false);
                    _GunsPage.SetActive(false);
                    break;
                case "Energy":
                    _EnergyPage.SetActive(true);
                    _CoinsPage.SetActive(false);
                    _SettingsPage.SetActive(false);
                    _GunsPage.SetActive(false);
                    CheckEnergyPage();
                    break;
                // Pressing the "on" icon turns the setting off and the "off" icon turns it on; the
                // icons swap through the CheckSoundStatus call after the switch.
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


                // Refill is offered only below five energy and costs 5000 coins, filling the bar
                // to 5; without enough coins the coins page opens instead.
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
                            _GunsPage.SetActive(false);
                        }
                    }

                    break;
                // Every close path also calls SetGunsPageClose, which restores the map and bottom
                // buttons whichever page was open.
                case "EnergyPageClose":
                    _EnergyPage.SetActive(false);
                    SetGunsPageClose();
                    break;
                case "CoinsPageClose":
                    _CoinsPage.SetActive(false);
                    SetGunsPageClose();
                    break;
                case "SettingsPageClose":
                    _SettingsPage.SetActive(false);
                    SetGunsPageClose();
                    break;
                case "GunsPageClose":
                    _GunsPage.SetActive(false);
                    SetGunsPageClose();
                    break;


                //Watch Video GameObjects
                case "WatchVideoUnlockBtn":
                    //LevelUnlock
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", ShowVideoAds);
                    break;
               
                // The ad id chosen here picks the reward case in ShowVideoAds: "1" counts toward a
                // level unlock, "2" adds energy, "3" adds coins and "4" starts the gun 2 trial.
                case "WatchVideoEnergy":
                    if (PlayerPrefs.GetInt("Energy") < 5)
                    {
                        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "2", ShowVideoAds);
                    }
                    break;
                case "WatchVideoCoins":
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, "3", ShowVideoAds);
                        break;

                //InApp Purchase Coins
                case "BuyBtn2":
                    // BuyBtn2 to BuyBtn5 send consumable ids "1" to "4"; InAppPurchase maps them
                    // to coin packs of 10000, 25000, 75000 and 100000.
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

                    // 0 selects the left layout and 1 the right, as read by SetControls.
                    PlayerPrefs.SetInt("Controls", 0);
                    SetControls();
                    break;
                case "RightControls":
                    PlayerPrefs.SetInt("Controls", 1);
                    SetControls();
                    break;
                case "UnlockAllLevels":
                    // Writes unlock flags for levels 1 to 52, then loads the LevelSelection scene,
                    // whose Start reruns CheckLockStatus.
                    for (int i = 0; i < 52; i++)
                    {
                        PlayerPrefs.SetInt("Level" + (i + 1), 1);
                    }
                    SceneManager.LoadScene("LevelSelection");
                    break;
                case "Unlock28Levels":
                    for (int i = 0; i < 28; i++)
                    {
                        PlayerPrefs.SetInt("Level" + (i + 1), 1);
                    }
                    SceneManager.LoadScene("LevelSelection");
                    break;
                default:
                    // A clicked level button passes its number, for example "7", which becomes
                    // mission 7, fills the panel from index 6 and highlights _LevelNo[6].
                    miClickedMission = int.Parse(pName);
                    SetReqPrtiesInMission(miClickedMission - 1);
                    SetHighilitLevelNo();
                    break;
            }
            CheckSoundStatus();
        }
        /// <summary>
        /// Marks only the button at miClickedMission - 1 as selected and every other button as
        /// normal.
        /// </summary>
        void SetHighilitLevelNo()
        {
            for (int i = 0; i < _LevelNo.Length; i++)
            {
                if (i == miClickedMission - 1)
                {
                    _LevelNo[i].SetSelected();
                }
                else
                {
                    _LevelNo[i].SetNormal();
                }
            }
        }
        /// <summary>
        /// Returns the menu to the map view, showing the map and bottom buttons and hiding the gun
        /// tabs; it changes nothing that is already in that state.
        /// </summary>
        void SetGunsPageClose() 
      {
            if (_GunBtns.activeSelf)
            {
                _GunBtns.SetActive(false);
            }
            if (!_Maps.gameObject.activeSelf)
            {
                _Maps.gameObject.SetActive(true);
            }
            if (!_BottomButtons.activeSelf)
            {
                _BottomButtons.SetActive(true);
            }
        }
        /// <summary>
        /// Toggles each button's lock overlay from its "Level" pref. _lastUnlockedLevel ends as the
        /// highest unlocked index, not the end of an unbroken run: with levels 1, 2 and 5 set, it
        /// becomes 5.
        /// </summary>
        void CheckLockStatus()
        {

            for (int i = 0; i < _LevelNo.Length; i++)
            {
                if (PlayerPrefs.GetInt("Level" + (i + 1)) == 1)
                {
                    _lastUnlockedLevel = i + 1;
                    Debug.Log("Level" + _lastUnlockedLevel + " Unlocked");
                    _LevelNo[i].transform.GetChild(1).gameObject.SetActive(false);

                }
                else
                {
                    _LevelNo[i].transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Fills the mission panel: unlocked missions show objective and reward, locked ones show
        /// unlock help. Callers must pass miClickedMission - 1, since the lock check uses
        /// pMissionIndex but the text lookups use miClickedMission.
        /// </summary>
        void SetReqPrtiesInMission(int pMissionIndex)
        {
            _TextMissionCount.text = "MISSION " + (pMissionIndex + 1).ToString();
            if (PlayerPrefs.GetInt("Level" + (pMissionIndex+1)) == 1)
            {
                _LockedPanel.SetActive(false);
                _UnlockedPanel.SetActive(true);
                _TextObjective.text = LevelHandler._Instance._Objectives[miClickedMission-1];
                // Rewards are shown times 100, so a stored reward of 5 reads "REWARD 500 COINS".
                _TextMissionRewards.text = "REWARD " + (LevelHandler._Instance._Rewards[miClickedMission - 1]*100).ToString() + " COINS";
                _TextObjectiveOnLoad.text = LevelHandler._Instance._Objectives[miClickedMission - 1];
                mMapsPos.x = _Maps.anchoredPosition.x;
            }
            else
            {
                _LockedPanel.SetActive(true);
                _UnlockedPanel.SetActive(false);
                // Video unlocking is offered only for the mission right after the highest unlocked
                // one; with level 5 highest, mission 6 shows the video button and mission 7 asks
                // the player to clear earlier levels.
                if (miClickedMission <= _lastUnlockedLevel+1)
                {
                    _WatchVideoBtn.SetActive(true);
                    _LockText.alignment = TextAnchor.UpperCenter;
                    _LockText.text = "Want to Unlock";
                    // After one successful video the label asks for one more; otherwise it asks
                    // for two.
                    if (_WatchVideoCount == 1)
                    {
                        _WatchVideoText.text = "Watch 1\nVideo";
                    }
                    else
                    {
                        _WatchVideoText.text = "Watch 2\nVideos";
                    }
                }
                else
                {
                    _WatchVideoBtn.SetActive(false);
                    _LockText.alignment = TextAnchor.MiddleCenter;
                    _LockText.text = "Play previous levels\nto unlock this level";
                }
            }
            // The stage label switches to "02" for missions above maxLevelsIn1.
            if (miClickedMission <= maxLevelsIn1)
            {
                _LevelText.text = "01";
            }
            else
            {
                _LevelText.text = "02";
            }
        }
        /// <summary>
        /// Refreshes the energy page only while it is open, but always redraws the energy bar.
        /// </summary>
        public void CheckEnergyPage()
        {
            if (_EnergyPage.activeSelf)
            {
                // At five or more energy both the video and refill buttons are disabled, matching
                // the checks in BuyEnergy and WatchVideoEnergy.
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
      
        void SetEnergyBar()
        {
            for (int i = 0; i < _Energy.Length; i++)
            {
                // Icon i is lit when Energy - 1 >= i, so with 3 energy icons 0, 1 and 2 are on and
                // the rest are off.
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
        /// <summary>
        /// Updates the mute state through SoundHandler, then shows the on or off icon for music and
        /// SFX; a pref value other than 0 or 1 leaves that pair unchanged.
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
        /// Sets the gun labels and buttons from the unlock, trial and selection prefs. With gun 2
        /// bought it equips the selected gun and hides the trial text; otherwise an invalid
        /// selection falls back to Gun1 and gun 2 reads "Equip" on trial or "Unlock" without one.
        /// </summary>
        void UpdateGunsStatus()
        {
            if (PlayerPrefs.GetInt("Gun2Unlocked") == 1)
            {
                if (PlayerPrefs.GetInt("GunSelected") == (int)eGUN_SELECTION.Gun1)
                {
                    EquipGun1();
                }
                else if (PlayerPrefs.GetInt("GunSelected") == (int)eGUN_SELECTION.Gun2)
                {
                    EquipGun2();
                }
                _TrailLeftText.gameObject.SetActive(false);
            }
            else
            {
                if (PlayerPrefs.GetInt("GunSelected") != (int)eGUN_SELECTION.Gun1 && PlayerPrefs.GetInt("GunSelected") != (int)eGUN_SELECTION.Gun2)
                {
                    PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun1);
                }
                if (PlayerPrefs.GetInt("GunSelected") == (int)eGUN_SELECTION.Gun1)
                {
                    _Gun1Text.text = "Equipped";
                    // Button states change only when the label's grandparent is active, so a
                    // hidden gun view keeps its old highlight until the next refresh.
                    if (_Gun1Text.transform.parent.parent.gameObject.activeSelf)
                    {
                        _Gun1Text.transform.parent.GetComponent<GUIItemButton>().SetSelected();
                    }
                    if (PlayerPrefs.GetInt("Gun2TrailEnabled") == 1)
                    {
                        _Gun2Text.text = "Equip";
                        _TrailLeftText.gameObject.SetActive(true);
                    }
                    else
                    {
                        _Gun2Text.text = "Unlock";
                        _TrailLeftText.gameObject.SetActive(false);
                    }
                    if (_Gun2Text.transform.parent.parent.gameObject.activeSelf)
                    {
                        _Gun2Text.transform.parent.GetComponent<GUIItemButton>().SetNormal();
                    }
                }
                else if(PlayerPrefs.GetInt("Gun2TrailEnabled") == 1)
                {
                    // Gun 2 selected on trial: show the trial text and equip it.
                    _TrailLeftText.gameObject.SetActive(true);
                    EquipGun2();
                }
                else
                {
                    _Gun2Text.text = "Unlock";
                }
            }
        }
        /// <summary>
        /// Labels gun 1 as equipped and gun 2 as equippable, updates visible buttons, and saves
        /// Gun1 as the selection.
        /// </summary>
        void EquipGun1()
        {
            _Gun1Text.text = "Equipped";
            if (_Gun1Text.transform.parent.parent.gameObject.activeSelf)
            {
                _Gun1Text.transform.parent.GetComponent<GUIItemButton>().SetSelected();
            }
            _Gun2Text.text = "Equip";
            if (_Gun2Text.transform.parent.parent.gameObject.activeSelf)
            {
                _Gun2Text.transform.parent.GetComponent<GUIItemButton>().SetNormal();
            }
            PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun1);
        }
        /// <summary>
        /// Mirror of EquipGun1 for gun 2; it also writes the selection pref, so calling it equips
        /// gun 2.
        /// </summary>
        void EquipGun2()
        {
            _Gun1Text.text = "Equip";
            if (_Gun1Text.transform.parent.parent.gameObject.activeSelf)
            {
                _Gun1Text.transform.parent.GetComponent<GUIItemButton>().SetNormal();
            }
            _Gun2Text.text = "Equipped";
            if (_Gun2Text.transform.parent.parent.gameObject.activeSelf)
            {
                _Gun2Text.transform.parent.GetComponent<GUIItemButton>().SetSelected();
            }
            PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun2);
        }
        /// <summary>
        /// Highlights the tab of whichever gun holder is visible, checking gun 1 first; with
        /// neither visible the tabs stay as they are.
        /// </summary>
        void SetGunBtnStatus()
        {
            if (_Gun1Holder.activeSelf)
            {
                _Gun1Btn.GetComponent<GUIItemButton>().SetSelected();
                _Gun2Btn.GetComponent<GUIItemButton>().SetNormal();
            }
            else if (_Gun2Holder.activeSelf)
            {
                _Gun1Btn.GetComponent<GUIItemButton>().SetNormal();
                _Gun2Btn.GetComponent<GUIItemButton>().SetSelected();
            }
        }

        /// <summary>
        /// Adds one to CoinsValue when isIncr is true and IncValue is positive, or subtracts
        /// IncValue when isIncr is false, then stores the result as EarnedCoins.
        /// </summary>
        void UpdateCoinsText(int IncValue, bool isIncr)
        {
            if (isIncr)
            {
                if (CoinsValue < CoinsValue + IncValue)
                {
                    CoinsValue++;
                    Debug.Log("CoinsValue_" + CoinsValue);
                }
            }
            else
            {
                for (var i = 0; i < IncValue; i++)
                {
                    CoinsValue--;
                }
            }
            PlayerPrefs.SetInt("EarnedCoins", CoinsValue);
        }
       
       
        /// <summary>
        /// Stores the scene and level, then defers the load by 0.01 seconds through Invoke, which
        /// calls DelayForSound by name, so the method name must stay unchanged.
        /// </summary>
        void SetLevelActive(string pScene, int pLevel)
        {
            Debug.Log("LevelSelection_Levelno_" + pLevel);
            msSelectedScene = pScene;
            miSelectedLevel = pLevel;
            Invoke("DelayForSound", 0.01f);
        }
        /// <summary>
        /// Hands the level number and its enemy strength to LevelHandler before the scene load
        /// starts; the strength array is indexed by the level inside its environment.
        /// </summary>
        void DelayForSound()
        {
            LevelHandler._Instance.SetLevel(miSelectedLevel);
            LevelHandler._Instance.SetEnemyStrength(_EnemyStrengthInLevel[miSelectedLevel - 1]);
            SetScene(msSelectedScene);
        }
        /// <summary>
        /// Starts the async load, marks the LevelHandler call as coming from the menu and shows the
        /// progress background; setting mbActiveProgress lets Update read ao from now on.
        /// </summary>
        void SetScene(string pLevel)
        {
            mbActiveProgress = true;
            ao = SceneManager.LoadSceneAsync(pLevel);
            LevelHandler._Instance.isFromMainMenu = true;
            _ProgressBg.SetActive(true);
        }

        /// <summary>
        /// Each frame: draws load progress, handles the back key, runs the energy text animation
        /// and moves the shown coin count.
        /// </summary>
        void Update()
        {
            if (mbActiveProgress)
            {
                _ProgressBar.fillAmount = ao.progress;
            }
            // Back closes the first open page in the order coins, energy, settings, guns, and asks
            // ExternalInterfaceHandler to quit the app only when none is open.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (_CoinsPage.activeSelf)
                {
                    _CoinsPage.SetActive(false);
                    SetGunsPageClose();
                }
                else if (_EnergyPage.activeSelf)
                {
                    _EnergyPage.SetActive(false);
                    SetGunsPageClose();
                }
                else if (_SettingsPage.activeSelf)
                {
                    _SettingsPage.SetActive(false);
                    SetGunsPageClose();
                }
                else if (_GunsPage.activeSelf)
                {
                    _GunsPage.SetActive(false);
                    SetGunsPageClose();
                }
                else
                {
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
                }
            }
            // A new AnimateTexture coroutine starts every frame while _IsStart is set; each
            // applies one fade and drift step after its yield, so roughly one step runs per frame.
            if(_IsStart)
            {
                StartCoroutine("AnimateTexture", 0.7f);
            }
            // At 1.2 alpha per second the fade from 1 to 0.3 takes about 0.58 seconds, after which
            // the text is hidden and moved back to its starting y.
            if (_Textalpha <= 0.3 && _IsStart)
            {
                _Textalpha = 1f;
                _IsStart = false;
                StopCoroutine("AnimateTexture");
                _EnergyAnimText.gameObject.SetActive(false);
                Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D;
                temppos.y = _TextInitialPosY;
                _EnergyAnimText.rectTransform.anchoredPosition3D = temppos;
            }
            //Update Coins
           
                diff = PlayerPrefs.GetInt("EarnedCoins") - CoinsValue;
                // CoinsValue moves by the step GetMultiplierValue returns rather than jumping to
                // the stored total, so purchases and spending appear as a running count.
                if (CoinsValue < PlayerPrefs.GetInt("EarnedCoins"))
                {
                    CoinsValue = (CoinsValue + GetMultiplierValue());
                }
                else if (CoinsValue > PlayerPrefs.GetInt("EarnedCoins"))
                {
                    CoinsValue = CoinsValue - GetMultiplierValue();
                }
                _CoinsValue.text = CoinsValue.ToString();
        
        }
        /// <summary>
        /// Chooses the per-frame coin step, but only on alternate calls: while isCoinChange is
        /// false a nonzero gap sets it and the previous multiplierValue is returned, starting at 0.
        /// Example: a 1000-coin gain returns 0, then 100, then 100 again, then 10 once the gap
        /// drops below 1000. Any decrease gives a negative diff, so it uses a step of 10.
        /// </summary>
        int GetMultiplierValue()
        {
            diff = PlayerPrefs.GetInt("EarnedCoins") - CoinsValue;
            if (isCoinChange)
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
                else if (diff >= 100000)
                {
                    multiplierValue = 10000;
                }
                isCoinChange = false;
            }
            else
            {
                // A zero gap leaves isCoinChange false, so the stored multiplierValue is returned
                // unchanged.
                if (diff!=0)
                {
                    isCoinChange = true;
                }
            }
           return multiplierValue;
        }
        /// <summary>
        /// One step of the energy text animation: after a single yield it lowers alpha by 1.2 per
        /// second of frame time and moves the text down by _TextalphaYpos, which grows by 1.5 per
        /// second and is capped at 1.
        /// </summary>
        IEnumerator AnimateTexture(float time)
        {
            yield return new WaitForSeconds(0);
            
            _Textalpha += -1.2f * Time.deltaTime;
            _Textalpha = Mathf.Clamp01(_Textalpha);
            Color tempcolor = _EnergyAnimText.color;
            tempcolor.a = _Textalpha;
            _EnergyAnimText.color = tempcolor;
            _TextalphaYpos += 1.5f * Time.deltaTime;
            _TextalphaYpos = Mathf.Clamp01(_TextalphaYpos);
            Vector3 temppos = _EnergyAnimText.rectTransform.anchoredPosition3D;
            temppos.y -= _TextalphaYpos;
            _EnergyAnimText.rectTransform.anchoredPosition3D = temppos;
        }
        /// <summary>
        /// Starts one coroutine per coin, each delayed 0.08 seconds more than the last, so ten
        /// coins launch over 0.72 seconds.
        /// </summary>
        void PlayCoinAnimations(Vector3 pStartPos,int numberofcoins)
        {
            for (int i = 0; i < numberofcoins; i++)
           {
               StartCoroutine(InstantiateAnimatedCoins(pStartPos,( i) * 0.08f));
            }
        }
        /// <summary>
        /// Clones the coin template after the delay, points it at the coins button, places it under
        /// the template's grandparent at the start position and copies the template's local scale.
        /// </summary>
        IEnumerator InstantiateAnimatedCoins(Vector3 pStartObj,float time)
        {
            yield return new WaitForSeconds(time);
            GameObject go=null;  
            go = Instantiate(_CoinAnimator);
            go.GetComponent<CoinAnimatios>()._Target = _CoinsBtn.gameObject;
            // Reparenting comes before the position and scale writes, so the world position is set
            // in the final hierarchy and the scale is applied relative to the new parent.
            go.transform.parent = _CoinAnimator.transform.parent.parent;
            go.transform.position = pStartObj;
            go.transform.localScale = _CoinAnimator.transform.localScale;
            go.SetActive(true);
        }
        #endregion

        /// <summary>
        /// Purchase callback: acts only when receivedStatus is the string "true". Consumable ids
        /// add coins to the pref and launch coins from the matching _CoinsImage entry;
        /// non-consumable id "1" unlocks gun 2.
        /// </summary>
        void InAppPurchase(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus )
        {
            Debug.Log("InAppPurchase....." + "Data Received..." + receivedStatus);
            switch (reqType)
            {
                case eEXTERNAL_REQ_TYPE.InAppConsumable:
                    if (receivedStatus == "true")
                    {
                        switch (requestedId)
                        {
                            case "1":
                                // Only the pref grows here; Update then counts the shown value up
                                // toward it.
                                PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 10000);
                                PlayCoinAnimations(_CoinsImage[1].transform.position,10);
                                break;
                            case "2":
                                PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 25000);
                                PlayCoinAnimations(_CoinsImage[2].transform.position, 15);
                                break;
                            case "3":
                                PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 75000);
                                PlayCoinAnimations(_CoinsImage[3].transform.position,20);
                                break;
                            case "4":
                                PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 100000);
                                PlayCoinAnimations(_CoinsImage[4].transform.position, 25);
                                break;
                        }
                    }
                    break;
                case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                    if (receivedStatus == "true")
                    {
                        switch (requestedId)
                        {
                            case "1":
                                // Buying gun 2 sets the permanent unlock flag, after which
                                // UpdateGunsStatus hides the trial text and equips per the saved
                                // selection.
                                PlayerPrefs.SetInt("Gun2Unlocked", 1);
                                UpdateGunsStatus();
                                _PurchasePanel.SetActive(false);
                                _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(true);
                                break;
                            case "2":
                                break;
                            case "3":
                                break;
                        }
                    }
                    break;
                default:
                    Debug.Log("InAppPurchase()....Invalid received Data");
                    break;
            }
        }
        /// <summary>
        /// Video ad callback: acts only on "true" for Show_Video_Ads, with ids matching the
        /// requests in SetButtonClick.
        /// </summary>
        void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
        {
            Debug.Log("ShowVideoAds()....." + "Data Received..." + receivedStatus);
            switch (reqType)
            {
                case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
                    if (receivedStatus == "true")
                    {
                        switch (requestedId)
                        {
                            case "1":
                                Debug.Log("ShowVideoAds: Success");
                                _WatchVideoCount++;
                                // The second successful video unlocks the level numbered
                                // miClickedMission, whatever mission is selected when it arrives,
                                // then redraws locks and the mission panel.
                                if (_WatchVideoCount >= 2)
                                {
                                    _WatchVideoCount = 0;
                                    PlayerPrefs.SetInt("Level" + miClickedMission, 1);
                                    CheckLockStatus();
                                    SetReqPrtiesInMission(miClickedMission - 1);
                                }
                                else if (_WatchVideoCount == 1)
                                {
                                    _WatchVideoText.text = "Watch 1\nVideo";
                                }
                                break;
                            case "2":
                                // One video adds one energy, capped at five.
                                if (PlayerPrefs.GetInt("Energy") < 5)
                                {
                                    PlayerPrefs.SetInt("Energy", PlayerPrefs.GetInt("Energy") + 1);
                                }
                                CheckEnergyPage();
                                break;
                            // A coin video adds 1000 coins and launches five coins from
                            // _CoinsImage[0].
                            case "3":
                                PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins") + 1000);
                                PlayCoinAnimations(_CoinsImage[0].transform.position, 5);
                                break;
                            // The trial video grants the same trial and selection as the 1000-coin
                            // trial buy, without spending coins.
                            case "4":
                                PlayerPrefs.SetInt("Gun2TrailEnabled", 1);
                                PlayerPrefs.SetInt("GunSelected", (int)eGUN_SELECTION.Gun2);
                                UpdateGunsStatus();
                                _PurchasePanel.SetActive(false);
                                _Gun2Holder.transform.FindChild("M24_Gun").gameObject.SetActive(true);
                                break;
                        }
                    }
                    break;
                default:
                    Debug.Log("ShowVideoAds()....Invalid received Data");
                    break;
            }
        }
    }
