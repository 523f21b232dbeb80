using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A timed mission's countdown, shown as minutes and seconds ("0:30"). It stops once the game is
/// over, and reaching zero ends the mission as failed.
/// </summary>
public class TimeCountInLevel : MonoBehaviour
{
	[SerializeField]
	GameHandler _Handler;
	[SerializeField]
	Text _TimeText;

	float mfTimeLeft;
	bool mbIsCounting;

	public void SetDetectTime(float pMinutes, float pSeconds)
	{
		mfTimeLeft = pMinutes * 60f + pSeconds;
		SetActive(true);
		ShowTime();
	}

	public void SetActive(bool pState)
	{
		mbIsCounting = pState;
		_TimeText.gameObject.SetActive(pState);
	}

	void Update()
	{
		if (!mbIsCounting || _Handler._EventHandler._IsGameOver)
		{
			return;
		}
		mfTimeLeft = Mathf.Max(0f, mfTimeLeft - Time.deltaTime);
		ShowTime();
		if (mfTimeLeft == 0f)
		{
			mbIsCounting = false;
			_Handler._EventHandler.OnGameOver();
		}
	}

	void ShowTime()
	{
		int lSeconds = Mathf.CeilToInt(mfTimeLeft);
		_TimeText.text = lSeconds / 60 + ":" + (lSeconds % 60).ToString("00");
	}
}//Class..
