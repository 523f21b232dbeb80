using UnityEngine;

public class LevelHandlerAfgan : MonoBehaviour
{
	public TankerLevel _TankerLevel;

	public int GetCurrentLevel()
	{
		return 0;
	}
}//Class..
