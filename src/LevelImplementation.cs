/*
 * Configures one level when it starts, passing its settings to the shared handlers reached through
 * the CityLevelHandler on the root object. These settings cover the enemy count, time limit, life
 * bar, opening sound, blood and raycast options, and enemy shooting effects. During play it alerts
 * its enemies, plays the spotted line once, and can end the game after a delay.
 */
using UnityEngine;

public class LevelImplementation : MonoBehaviour
{
    public int _EnemiesToKill;
    CityLevelHandler _CityLevelHandler;
    [SerializeField]
    bool _IsAudioSpotIndicate = true;
    [SerializeField]
    bool _IsIndicateBloodOnScreen = true;
    [SerializeField]
    bool _IsSetShootingEffect = true;
    [SerializeField]
    NavEnemyMovement[] _NavEnemyMovement;
    [SerializeField]
    bool _IsLifeBaseLevel;
    [SerializeField]
    bool _IsTimeBaseLevel;
    [SerializeField]
    float _TimeMinForClearLevel;
    [SerializeField]
    float _TimeSecForClearLevel;
    [SerializeField]
    string _InitAudio;
    [SerializeField]
    bool _IsSingleBulletRaycast;
    [SerializeField]
    bool _IsGameOverOnAlertEnemies;
    bool  mbAlertAudioOnce;
    bool mbGameoverOnce;
    void Awake()
    {
        _CityLevelHandler = transform.root.GetComponent<CityLevelHandler>();
    }

    void Start()
    {
        _CityLevelHandler = transform.root.GetComponent<CityLevelHandler>(); // Stupid problem in rootMEthod if improper in awake or enable method
        _CityLevelHandler.SetEnemiesInLevels(_EnemiesToKill);
        // A time-based level gets its limit; otherwise the timer is turned off.
        if (_IsTimeBaseLevel)
        {
            _CityLevelHandler._Handler._TimeCountInLevel.SetDetectTime(_TimeMinForClearLevel, _TimeSecForClearLevel);
        }
        else
        {
            _CityLevelHandler._Handler._TimeCountInLevel.SetActive(_IsTimeBaseLevel);
        }

        _CityLevelHandler._Handler._LifeBar.SetActive(_IsLifeBaseLevel);


        if (_InitAudio != string.Empty)
        {
            _CityLevelHandler._Handler._SoundHandler.SetSfx(_InitAudio);
        }

        _CityLevelHandler._Handler._BloodEffectOnScreen.SeActive(_IsIndicateBloodOnScreen);
        _CityLevelHandler._Handler._ShootHandler.SetSingleRayCast(_IsSingleBulletRaycast);
        _CityLevelHandler._Handler._SoundHandler.SetActiveGamePlayAudio(true);

        if (_IsGameOverOnAlertEnemies)
        {
            for (int i = 0; i < _NavEnemyMovement.Length; i++)
            {
                _NavEnemyMovement[i].SetIsSingleShot(_IsGameOverOnAlertEnemies);
            }
        }

        // miTemp advances only for enemies with a flame handler, so if enemies 0 and 2 have one
        // they get _BulletRayHandler entries 0 and 1.
        int miTemp = 0;
        if (_IsSetShootingEffect)
        {
           for (int i = 0; i < _NavEnemyMovement.Length; i++)
           {
                if(_NavEnemyMovement[i]._AnimationCallBack.GetShootFlameHandler() != null)
                {
                    _NavEnemyMovement[i]._AnimationCallBack.GetShootFlameHandler().SetpBulletRayHandler(_CityLevelHandler._BulletRayHandler[miTemp]);
                    miTemp++;
                }
           }
        }
    }


    public void SetEnemiesAlert() // called on all NavEnemyMovement Script For Alerting
    {
        for (int i = 0; i < _NavEnemyMovement.Length; i++)
        {
            _NavEnemyMovement[i].SetSoliderAlert();
        }
    }

    public void SetAlertAudioPlayer()
    {
        // The flag is set when the call is scheduled, so repeated spotting queues at most one
        // delayed sound per level.
        if(!mbAlertAudioOnce && _IsAudioSpotIndicate)
        {
            Invoke("AudioDelay",0.6f);
            mbAlertAudioOnce = true;
        }
    }

    void AudioDelay()
    {
        if(_CityLevelHandler == null)
        {
            _CityLevelHandler = transform.root.GetComponent<CityLevelHandler>();
        }
        // The line is skipped if the game ended during the 0.6-second delay.
        if (!_CityLevelHandler._Handler._EventHandler._IsGameOver)
        {
            _CityLevelHandler._Handler._SoundHandler.SetSfxWithDelay("you have been spotted.",1.0f);
            mbAlertAudioOnce = true;
        }

    }

    public void SetGameOver()
    {
        // Only the first call schedules the end; OnGameOver then runs one second later.
        if(!mbGameoverOnce)
        {
            Invoke("OnGameOver",1.0f);
            mbGameoverOnce = true;
        }
    }

    void OnGameOver()
    {
        // The level counts as failed here unless EventHandler already marked it successful.
        _CityLevelHandler._Handler._EventHandler.OnGameOver();
    }
}
