using UnityEngine;

/// <summary>
/// Stands for the Afgan level it sits in; on level 4 the first shot sends _TankerLevel at the
/// player.
/// </summary>
public class LevelHandlerAfgan : MonoBehaviour
{
	public TankerLevel _TankerLevel;

	void Awake()
	{
		transform.root.GetComponent<CityLevelHandler>()._Handler._LevelHandlerAfgan = this;
	}//Awake..

	public int GetCurrentLevel()
	{
		return LevelHandler._Instance.GetLevel();
	}//GetCurrentLevel..
}//Class..
