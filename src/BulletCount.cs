/*
 * Tracks the ammo shown on the HUD as one icon object per round, with the live count held in
 * LevelHandler._Instance._miCurrentBullet rather than here. When active, Start and Reset set that
 * count to the slot count, and SetDetectBullet spends one round and hides its icon. Emptying the
 * clip schedules ReloadBullets one second later to refill the count and the icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletCount : MonoBehaviour
{   
	public GameObject[]     _Bullets;
	public Text             _BulletCount;
	public int            	miTotalBullet;
	public int              miCurrentBullet;
	public static BulletCount     instance;
	
	void Awake()
	{
		if(transform.gameObject.activeSelf)
		{
			instance = this;
		}

		if(PlayerPrefs.GetInt("GunSelected") == 1)
		{
			// Sized for the selected gun, 1 (2 rounds) or 2 (5 rounds); GUIGamePlay.SelectGun fills
			// the slots with the ammo button's icons.
			_Bullets = new GameObject[2];
		}
		else if(PlayerPrefs.GetInt("GunSelected") == 2)
		{
			_Bullets = new GameObject[5];
		}
	}

	void Start()
	{
		if(transform.gameObject.activeSelf)
		{
			miTotalBullet = _Bullets.Length;
			LevelHandler._Instance._miCurrentBullet = miTotalBullet;
			_BulletCount.text = LevelHandler._Instance._miCurrentBullet.ToString();
		}
	}
	
	public void SetDetectBullet()
	{
		if(gameObject.activeSelf)
		{
			LevelHandler._Instance._miCurrentBullet--;
			// Icons are hidden from the top down, the new count being the index to hide; with 5
			// rounds, 5→4 hides slot 4, and 1→0 hides slot 0 and starts the reload.
			if(LevelHandler._Instance._miCurrentBullet <= 0)
			{
				_Bullets[0].SetActive(false);
				Invoke ("ReloadBullets", 1f);
			}
			else
			{
				_Bullets[LevelHandler._Instance._miCurrentBullet].SetActive(false);
			}
			_BulletCount.text = LevelHandler._Instance._miCurrentBullet.ToString();
		}
	}

	private void ReloadBullets()
	{
		LevelHandler._Instance._miCurrentBullet = miTotalBullet;
		for(int i = 0; i < LevelHandler._Instance._miCurrentBullet; i++)
		{
			_Bullets[i].SetActive(true);
		}
		_BulletCount.text = LevelHandler._Instance._miCurrentBullet.ToString();
	}
	
	public void Reset()
	{
		if(gameObject.activeSelf)
		{
			miTotalBullet = _Bullets.Length;
			LevelHandler._Instance._miCurrentBullet = miTotalBullet;
			for(int i = 0; i < LevelHandler._Instance._miCurrentBullet; i++)
			{
				_Bullets[i].SetActive(true);
			}		
			_BulletCount.text = LevelHandler._Instance._miCurrentBullet.ToString();
		}
	}
}
