using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Root of a gameplay scene's levels. It holds one inactive template per level of the scene and
/// plays the level LevelHandler names (1-based) as a fresh copy of its template; past the scene's
/// last level, _NextScene goes on from its level 1.
/// </summary>
public class CityLevelHandler : MonoBehaviour
{
	public GameHandler _Handler;
	public Transform _BasePlayer;
	public BulletRayHandler[] _BulletRayHandler;
	[HideInInspector]
	public LevelImplementation _CurrentLevelImplementation;
	[SerializeField]
	LevelImplementation[] _Levels;
	[SerializeField]
	string _NextScene;

	/// <summary>
	/// The level starts when the root first wakes (EventHandler.OnStartPlay wakes it on Play).
	/// </summary>
	void OnEnable()
	{
		if (_CurrentLevelImplementation == null)
		{
			BuildLevel();
		}
	}

	/// <summary>
	/// Zero-based level in this scene.
	/// </summary>
	public int GetLevel()
	{
		return LevelHandler._Instance.GetLevel() - 1;
	}

	/// <summary>
	/// The player's side counts at least one soldier, so a level without own soldiers fails at
	/// the first own death.
	/// </summary>
	public void SetEnemiesInLevels(int pEnemies)
	{
		int lOwn = 0;
		foreach (SoldierAnimation lSoldier in GetComponentsInChildren<SoldierAnimation>())
		{
			HitId lHit = lSoldier.GetComponentInChildren<HitId>();
			if (lHit != null && lHit._IsYourSolider)
			{
				lOwn++;
			}
		}
		_Handler._EventHandler.SetTotalEnimes(pEnemies, Mathf.Max(1, lOwn));
	}

	public void SetAlertEnemies()
	{
		_CurrentLevelImplementation.SetEnemiesAlert();
	}

	/// <summary>
	/// Also wakes the level root again, which the game over switched off.
	/// </summary>
	public void RestartLevel()
	{
		if (_CurrentLevelImplementation != null)
		{
			_CurrentLevelImplementation.gameObject.SetActive(false);
			Destroy(_CurrentLevelImplementation.gameObject);
		}
		gameObject.SetActive(true);
		BuildLevel();
	}

	public void NextLevel()
	{
		int lNext = LevelHandler._Instance.GetLevel() + 1;
		if (lNext <= _Levels.Length)
		{
			LevelHandler._Instance.SetLevel(lNext);
			RestartLevel();
		}
		else if (_NextScene != "")
		{
			LevelHandler._Instance.SetLevel(1);
			SceneManager.LoadScene(_NextScene);
		}
	}

	void BuildLevel()
	{
		_CurrentLevelImplementation = Instantiate(_Levels[GetLevel()]);
		_CurrentLevelImplementation.transform.SetParent(transform, false);
		_CurrentLevelImplementation.gameObject.SetActive(true);
		if (_Handler._InFiltrateHandler = _CurrentLevelImplementation.GetComponentInChildren<InFiltrateHandler>()) _Handler._InFiltrateHandler.GetComponent<InFiltrateLevelManager>().SetLevel(LevelHandler._Instance.GetLevel());
	}
}//Class..
