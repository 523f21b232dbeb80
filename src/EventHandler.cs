/*
 * Tracks how a sniper level ends. DeadStatus counts player-side and enemy deaths against the
 * totals from SetTotalEnimes. When a limit is hit, it stops play at once through
 * OnGameOverImediteCall and schedules OnGameOver with Invoke to show the game-over screen. The
 * shared mbGameOverCallOnce flag keeps later deaths from re-triggering the end until Reset clears
 * it. OnBulletAnimation moves the player camera between two parents for the bullet-follow effect.
 */
using System;
using UnityEngine.UI;
using UnityEngine;


public class EventHandler : MonoBehaviour 
{

	[SerializeField] private Transform _PlayerCamParent;
	[SerializeField] private Transform _BulletCamParent;
	 #region public variable
	public GameObject _GUICamera;
	public GameObject _PlayerCamera;
    public GameObject _BulletCamera;
    public GameObject _Player;
	public GameObject _Gun;
	public GameHandler _Handler;
	public GameObject[] _ObjectsToStart;
	public GameObject[] _ObjectsToStop;
	public Camera _SniperCamera;
	public bool _IsGameOver;
	[HideInInspector]
	public bool _IsBulletEffect;
	[HideInInspector]
	public bool  mbIsCurrentLevelSuccess;
	[HideInInspector]
	public bool _IsCharacterDead = false;
	[HideInInspector]
	public bool _IsKilledFriendly;
	public Text _TotalEnemies;
	public Text _EnimesKilled;
	[HideInInspector]
	public int miPlayerDeadCount;
	[HideInInspector]
	public int miTotalPlayerLevel;
	public int miEnemiesDeadCount;
	public int miTotalEnimesLevel;
	public bool _IsFromMenu = true;
	#endregion

	#region private variable
	bool mbGameOverCallOnce;
	bool mbIsInTutorial;
	private float mfPreFOV;
	#endregion

	public delegate void ReciverGameoverCall();
	public ReciverGameoverCall _CallBackGameOver = null;

	void Start () 
	{
        _Handler = GetComponent<GameHandler>();
		// A missing key reads as 0, so a fresh install counts as being in the tutorial.
		mbIsInTutorial = PlayerPrefs.GetInt("TutorialSegements") <= 2;

		if( PlayerPrefs.GetInt("IsMenu") == 0)
		{
			PlayerPrefs.SetInt("IsMenu", 1);
		}
		else
		{
		}

		// Only values 1 and 2 replace the gun; any other value keeps the one assigned in the
		// Inspector.
		if (PlayerPrefs.GetInt("GunSelected") == 1)
		{
			_Gun = _Player.transform.GetChild(1).gameObject;
		}
		else if (PlayerPrefs.GetInt("GunSelected") == 2)
		{
			_Gun = _Player.transform.GetChild(2).gameObject;
		}
    }
    #region Animation Status
    /// <summary>
    /// Calls pair up, true before false: the true branch saves the field of view that the false
    /// branch restores.
    /// </summary>
    public void OnBulletAnimation(bool pState)
	{
		_IsBulletEffect = pState;

		if(pState)
		{
			_PlayerCamera.transform.parent = _BulletCamParent;
			mfPreFOV = _SniperCamera.fieldOfView;
			_SniperCamera.fieldOfView = 50;
			// Depth 30 draws the sniper camera over lower-depth cameras while the bullet effect
			// plays.
			_SniperCamera.depth =30;
			_PlayerCamera.transform.localPosition = Vector3.zero;
			_PlayerCamera.transform.localEulerAngles = Vector3.zero;
			_Handler._PlayerControl.SetActiveZooming(false);
		}
		else
		{
			_Handler._PlayerControl.SetActiveZooming(true);
			_PlayerCamera.transform.parent = _PlayerCamParent;
			_PlayerCamera.transform.localPosition = Vector3.zero;
			_PlayerCamera.transform.localEulerAngles = Vector3.zero;
			_SniperCamera.fieldOfView = mfPreFOV;
			_SniperCamera.depth = 0;
		}
		_Gun.SetActive(pState);
	}

    
    public void OnStartPlay()
	{
		for (int i = 0; i < _ObjectsToStart.Length; i++) 
		{
			_ObjectsToStart[i].SetActive(true);
		}
	}
	#endregion

	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("IsMenu", 0);
	}

	#region Game Over
	public void OnGameOver()
	{
		// When reached from DeadStatus, OnGameOverImediteCall has already set mbGameOverCallOnce,
		// so this failure sound plays only when OnGameOver is called directly, as from
		// LevelImplementation.SetGameOver.
		if(mbIsCurrentLevelSuccess && mbIsInTutorial)
		{
			Application.LoadLevel("InitCommando");
			return;
        }
		else if(!mbIsCurrentLevelSuccess && !mbGameOverCallOnce)
		{
			_Handler._SoundHandler.SetSfxWithDelay("sniper vo -mission failed",0.5f); //  Last sound
			_Handler._SoundHandler.SetActiveGamePlayAudio(false);
        }
		mbGameOverCallOnce = true;
		if(_Handler._ScreenManager != null)
		{
			_Handler._ScreenManager.LoadScreen("GUIGameOverCanvas");

			for (int i = 0; i < _ObjectsToStart.Length; i++)
			{
				_ObjectsToStart[i].SetActive(false);
			}
			for (int i = 0; i < _ObjectsToStop.Length; i++)
			{
				_ObjectsToStop[i].SetActive(false);
			}
		}
	}


	public void SetTotalEnimes(int pTotalLevelsEnemies ,int pTotalLevelsPlayer)
	{
		miTotalPlayerLevel = pTotalLevelsPlayer;
		miTotalEnimesLevel = pTotalLevelsEnemies;

		if(_TotalEnemies != null)
		{
			// For 5 enemies the label reads "/5" beside the kill count, which is reset to "0"
			// below.
			_TotalEnemies.text = "/" +miTotalEnimesLevel.ToString();
		}

		miEnemiesDeadCount = 0;
		if(_EnimesKilled != null)
		{
			_EnimesKilled.text = miEnemiesDeadCount.ToString();
		}
	}

    public void DeadStatus(bool pIsPlayer)
	{
		// Set by OnGameOverImediteCall, so deaths after the level has ended are ignored until
		// Reset.
		if(mbGameOverCallOnce)
			return;

		_IsCharacterDead = true;

		// True counts a player-side death; killing a friendly or reaching miTotalPlayerLevel fails
		// the level, e.g. with a total of 2 the second such death ends it.
		if(pIsPlayer)
		{
			miPlayerDeadCount ++;

			if(_IsKilledFriendly)
			{
				mbIsCurrentLevelSuccess = false;
				// Play stops now through OnGameOverImediteCall, while the game-over screen follows
				// 1.5 seconds later.
				Invoke("OnGameOver",1.5f);
				OnGameOverImediteCall();
			}
			else if(miPlayerDeadCount >= miTotalPlayerLevel)
			{
				mbIsCurrentLevelSuccess = false;
				Invoke("OnGameOver",1.5f);
				OnGameOverImediteCall();
			}
			_Handler._SoundHandler.SetSfxWithDelay("Friendly killed",0.5f);   // Friendly kill audio
		}
		else
		{
			miEnemiesDeadCount++;
			if(_EnimesKilled != null)
			{
				_EnimesKilled.text = miEnemiesDeadCount.ToString();
			}
			// With 4 enemies the fourth kill marks success and delays the screen by 3 seconds;
			// earlier kills only play the good-kill line.
			if(miEnemiesDeadCount >= miTotalEnimesLevel)
			{
				_Handler._BloodEffectOnScreen.SeActive(false);
				mbIsCurrentLevelSuccess = true;
				Debug.Log("All EnemiesKilled");
				Invoke("OnGameOver",3.0f);
				OnGameOverImediteCall();
			}
			else
			{
				_Handler._SoundHandler.SetSfxWithDelay("Sniper radio commands-Good kill",0.5f);  // Eniemies kill sound
			}
		}
	}

	private void AudioOnGameOver()
	{
		if(mbIsCurrentLevelSuccess)
		{
			_Handler._SoundHandler.OnGameOverAudio();
		}
	}

	/// <summary>
	/// Returns per-level state to its start values for a replay; clearing mbGameOverCallOnce lets
	/// DeadStatus count deaths again.
	/// </summary>
	public void Reset()
	{
        _Handler._PlayerAnimation.SetScopeCheckStatus(false);
		_Handler._ShootHandler.SetTotalHeadShot(0);
		BulletCount.instance.Reset();
		_Handler._BloodEffectOnScreen.Reset();
		_Handler._PlayerAnimation.Reset();
		_Handler._PlayerControl.Reset();
		_Handler._LifeBar.SetPercentage(100);
		mbGameOverCallOnce = false;
		mbIsCurrentLevelSuccess = false;
		_IsKilledFriendly = false;
		miPlayerDeadCount = 0;
		_Handler._ShootHandler.enemieskilled = 0;
		_Handler._ShootHandler.miShootCount = 0;
		_IsGameOver = false;
		_IsCharacterDead = false;
	}

	public void OnGameOverImediteCall()
	{
		_IsGameOver = true;
		_Handler._SoundHandler.SetActiveGamePlayAudio(false);

		// Success audio is checked half a second later, using the mbIsCurrentLevelSuccess value
		// the caller has already set.
		Invoke("AudioOnGameOver",0.5f);

		if(!mbIsCurrentLevelSuccess)
		{
			_Handler._SoundHandler.SetSfxWithDelay("sniper vo -mission failed",0.5f); //  Last sound
		}

		mbGameOverCallOnce = true;
		if(_CallBackGameOver != null)
		{
			_CallBackGameOver();
		}
	}
	#endregion

	#region Bullet Raycast
	public void SetFireEvent(int pShootCount)
	{
		_IsCharacterDead = false;

		// Only the first shot of level 4 in the Afgan handler turns the tanker toward the player.
		if(pShootCount == 1 && _Handler._LevelHandlerAfgan != null && _Handler._LevelHandlerAfgan.GetCurrentLevel() == 4)
		{
			_Handler._LevelHandlerAfgan._TankerLevel.SetTargetToPlayer();
		}
	}
	#endregion
}
