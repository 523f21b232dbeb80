/*
 * Holds Inspector references to the game's controllers, so other components such as EventHandler
 * can reach them through one object. When the scene loads, it also prepares global settings.
 */
using System;
using UnityEngine;

public class GameHandler : MonoBehaviour
{

    [SerializeField] private GameObject _LevelHandlerPrefabs;

    [HideInInspector]
    public bool _IsMobileDevice;
    public static GameHandler instance;
	public PlayerControl _PlayerControl;
    public PlayerAnimation _PlayerAnimation;
    public ShootHandler _ShootHandler;
    public BulletAnimation _BulletAnimation;
    public EventHandler _EventHandler;
    public LevelHandler _LevelHandler;
    public ScreenManager _ScreenManager;
    public LevelHandlerAfgan _LevelHandlerAfgan;
    public SoundHandler _SoundHandler;
    public EnemiesArrowHandler _EnemiesArrowHandler;
    public BulletCount _BulletCountGUI;
    public InFiltrateHandler _InFiltrateHandler;
    public GUITutorial _GUITutorial;
    public ComandoTraining _ComandoTraining;
    public EnemiesAlert _EnemiesAlert;
    public BloodEffectOnScreen _BloodEffectOnScreen;
    public TimeCountInLevel _TimeCountInLevel;
    public CityLevelHandler _CityLevelHandler;
    public GUISlider _Slider;
    public LifeBar _LifeBar;
    public TargetEffect _TargetEffect;
    public HighlightEniemies _HighlightEniemies;
    public GUIGamePlay _GUIGamePlay;
    public GUIPause _GUIPause;
    public GUIGameOver _GUIGameOver;
    public bool _isBulletAnimating = false;
    void Awake()
    {
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = true;

        // The level handler is found by name, and the prefab copy is renamed to match so later
        // lookups find it and no second copy is made.
        GameObject pLevelHandler = GameObject.Find("LevelHandler");

        if (pLevelHandler == null && _LevelHandlerPrefabs != null)
        {
            pLevelHandler = Instantiate(_LevelHandlerPrefabs);
            pLevelHandler.name = "LevelHandler";
        }

        // Mobile is assumed on every platform; the Android check sets the same value.
        _IsMobileDevice = true; // default True because mobile only
        if (Application.platform == RuntimePlatform.Android)
        {
            _IsMobileDevice = true;
        }


    }
}
