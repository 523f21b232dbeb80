using UnityEngine;

public static partial class Scenes
{
	/// Builds the pause and game over screens of a gameplay scene under pParent.
	public static void PauseAndGameOverScreens(Transform pParent, GameHandler pHandler, out GUIPause pPause, out GUIGameOver pGameOver)
	{
		GameObject lPause = Build.Ui("GUIPauseCanvas", pParent);
		lPause.SetActive(false);
		pPause = lPause.AddComponent<GUIPause>();
		GameObject lGameOver = Build.Ui("GUIGameOverCanvas", pParent);
		lGameOver.SetActive(false);
		pGameOver = lGameOver.AddComponent<GUIGameOver>();
	}
}
