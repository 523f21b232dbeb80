using UnityEngine;

public class CityLevelHandler : MonoBehaviour
{
	public GameHandler _Handler;
	public Transform _BasePlayer;
	public BulletRayHandler[] _BulletRayHandler;
	[HideInInspector]
	public LevelImplementation _CurrentLevelImplementation;

	public int GetLevel()
	{
		return 0;
	}

	public void SetEnemiesInLevels(int pEnemies)
	{
	}

	public void SetAlertEnemies()
	{
	}

	public void RestartLevel()
	{
	}

	public void NextLevel()
	{
	}
}//Class..
