/*
 * Holds game-wide level state in one persistent object that is created on demand: level number,
 * enemy strength, screen ratio, objective texts, reward values, and the name recorded by a pointer
 * press. The _Instance getter builds the object the first time it is read during play, and Awake
 * fills the objective and reward tables at that moment. Level numbers and an energy deadline are
 * written to PlayerPrefs. Static fields such as the tutorial flag and enemy health are shared by
 * the class, not stored per object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelHandler : MonoBehaviour,IPointerDownHandler {
	
	private int miLevel;
	private int miEnemyStengthInLevel;
	/// <summary>
	/// Assigned only inside the _Instance getter, so a LevelHandler added to a scene by any other
	/// means is never returned by _Instance.
	/// </summary>
	private static LevelHandler mInstance;
	public static bool  _Tutorial=true;
	public static float  _TimeScale=1f;
	public static int _EnemiesHealthInLevel;
	public int _miCurrentBullet;
	private int TotalLevel =4;

	[HideInInspector]
	public string[] _Objectives;
	[HideInInspector]
	public float _ScrenWidth,_ScreenHeight;
	[HideInInspector]
	public float _Ratio=1.33f;
	
	public float  _GunFOV;
	public bool  isShootClicked,isMainMenuBtnClicked,isSliderClicked,isFromGameOver,isFromMainMenu;
	
	
	public GameObject[] _AllLevels;
	
	[HideInInspector]
	public int[] _Rewards;
	
	string str;
	
	
	
	void Awake(){
		SetInitObjective();
		_ScrenWidth=Screen.width;
		_ScreenHeight=Screen.height;
		// Width over height, for example 1920 / 1080 gives about 1.78; the 1.33 default lasts only
		// until Awake runs.
		_Ratio=_ScrenWidth/_ScreenHeight;
		
	}//Awake..	
	
	public static LevelHandler _Instance
	{
		get {
			// Outside play mode nothing is created, so the getter can return null there.
			if(  mInstance==null && Application.isPlaying )
			{
				
				GameObject go=new GameObject();
				go.name=("LevelHandler");
				// AddComponent runs Awake on the new active object straight away, so the
				// objectives and screen size are ready before the getter returns.
				go.AddComponent<LevelHandler>();
				mInstance = go.GetComponent<LevelHandler>();
				// Keeps this object alive across scene loads, so the same instance and its tables
				// outlive a level change.
				DontDestroyOnLoad(go); 
				
			}
			return mInstance;
		} 
	}
	
	/// <summary>
	/// Records the name of the object this handler sits on, not the object under the pointer;
	/// HitObjName returns null until the first press.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData){
		Debug.Log(gameObject.name +" Was Down");
		str=gameObject.name;
		
	}//OnPointerDown..
	
	
	public string  HitObjName()
	{
		return str;
	}//HitObj..
	
	
	public int  GetHealth()
	{
		// Reads the static field, so every instance reports the same value.
		return _EnemiesHealthInLevel;
	}//GetHealth..
	
	public void  SetLevel(int pLevel)
	{
		miLevel =pLevel;
		
		// Saved under "CurrentLevel", but GetLevel reads only the field and never this key.
		PlayerPrefs.SetInt("CurrentLevel",  miLevel);
	}//SetLevel..
	
	
	public int  GetLevel()
	{
		// Zero means the level was never set, so it is written back as 1 and returned; any other
		// value, negative included, passes through unchanged.
		if(miLevel==0)
		{
			miLevel=1;
		}
		return miLevel;
	}//GetLevel..
	
	
	public void  SetEnemyStrength(int pLevel)
	{
		miEnemyStengthInLevel =pLevel;
	}//SetEnemyStrength..
	
	
	public int  GetEnemyStrength()
	{
		return miEnemyStengthInLevel;
	}//GetEnemyStrength..

	public void  SetEnergyTime(float timeMinutes)
	{
		// Stores the deadline as text, for example 30 minutes from 10:00 becomes 10:30, in the
		// format of the current culture.
		PlayerPrefs.SetString("EnergyTime", System.DateTime.Now.AddMinutes(timeMinutes).ToString());
	}//SetEnergyTime..
	
	
	public System.DateTime GetEnergyTime()
	{
		// Needs SetEnergyTime to have stored a value first, and Parse must read the same culture
		// format that ToString wrote.
		return System.DateTime.Parse(PlayerPrefs.GetString("EnergyTime"));
	}//GetEnergyTime..
	
	void OnApplicationQuit() {
		// The tutorial key is set to 0 on quit, and then the object is destroyed at once.
		PlayerPrefs.SetInt( "Tutorial",0);
		PlayerPrefs.SetInt( "Tutorial",0);
		DestroyImmediate(gameObject);
	}//OnApplicationQuit..

	void OnApplicationPause(bool pauseStatus) {
		// Unity calls this both when the app pauses and when it resumes, and the key is reset in
		// both cases.
		PlayerPrefs.SetInt( "Tutorial",0);
	}//OnApplicationPause..

	
	
	private void SetInitObjective()
	{
		// Entries 28 to 36 repeat the texts of 0 to 8, without the direction tips.
		_Objectives =new string[53];
		
		_Objectives[0]="FIND AND KILL THE ENEMY SOLDIER";
		_Objectives[1]="CLEAR THE AREA";
		_Objectives[2]="RESCUE MISSION";
		// The newline puts the tip on its own line when the text is shown.
		_Objectives[3]="KILL ALL WITHOUT LETTING OTHERS KNOW " +
			"\nTIP: GO FROM LEFT TO RIGHT";
		_Objectives[4]="CLEAR THE AREA IN 30 SECONDS";
		_Objectives[5]="PROTECT THE PATROL CAR";
		_Objectives[6]="SUPPORT THE TROOPS (KILL THE ENEMIES BEFORE YOUR TROOP DIES)";
		_Objectives[7]="KILL IN SINGLE SHOT";
		_Objectives[8]="SPOT THE SNIPERS AND KILL";
		
		
		_Objectives[9]="THE TERRORIST TROOPS ARE PLANNING TO MAKE A ATTACK ON SCHOOL. KILL THEM BEFORE THEY ENTER.";
		_Objectives[10]="WE GOT INTEL ON THE IMPORTANT TERRORIST ACTIVIST BEING DROPPED OFF AT A HOTEL. KILL HIM BEFORE HE ENTERS THE HOTEL";
		_Objectives[11]="KILL IN SINGLE SHOT IN 30 SECONDS";
		_Objectives[12]="ONE GUY IS ESCAPING IN THE CAR AFTER ROBBING THE BANK. TAKE HIM OUT";
		
		_Objectives[13]="THERE IS A SHOOTOUT BETWEEN THE TERRORIST AND OUR TROOPS. KILL ALL THE TERRORISTS BEFORE THEY KILL ANY OF OUR TROOPS";
		_Objectives[14]="TRUCK IS CARRYING AN IMPORTANT INTEL. TERRORIST ARE TRYING TO DESTROY IT. PROTECT THE TRUCK";
		_Objectives[15]="A WOMAN IS BEING CHASED BY AN ASSASSIN. KILL HIM BEFORE HE GET HER.";
		
		
		_Objectives[16]="CLEAR THE AREA IN 20 SECONDS";
		_Objectives[17]="RESCUE MISSION";
		_Objectives[18]="KILL ALL WITHOUT LETTING OTHERS KNOW " +
			"\nTIP: GO FROM RIGHT TO LEFT";
		
		_Objectives[19]="KILL TERRORIST BEFORE THEY ESCAPE.";
		_Objectives[20]="THERE IS A SHOOTOUT BETWEEN THE TERRORIST AND OUR TROOPS. KILL THE TERRORIST BEFORE THEY KILL ANY OF OUR TROOPS";
		_Objectives[21]="TWO WOMEN ARE BEING CHASED BY A ASSASSIN. KILL HIM BEFORE THEY GET THEM.";
		_Objectives[22]="SUPPORT THE TROOPS (KILL THE ENEMIES BEFORE YOUR TROOP DIES)";
		_Objectives[23]="TWO PEOPLE ARE ESCAPING IN THE CAR AFTER ROBBING THE BANK. TAKE THEM OUT";
		_Objectives[24]="RESCUE MISSION WITH QUICK SHOT";
		_Objectives[25]="KILL ALL WITHOUT LETTING OTHERS KNOW CLEAR IN 20 SECONDS";
		_Objectives[26]="SPOT THE SNIPER AND KILL ";
		_Objectives[27]="TRUCK IS CARRYING AN IMPORTANT INTEL. TERRORIST ARE TRYING TO DESTROY IT. PROTECT THE TRUCK  IN 30 SECONDS";
		
		
		
		_Objectives[28]="FIND AND KILL THE ENEMY SOLDIER";
		_Objectives[29]="CLEAR THE AREA";
		_Objectives[30]="RESCUE MISSION";
		_Objectives[31]="KILL ALL WITHOUT LETTING OTHERS KNOW";
		_Objectives[32]="CLEAR THE AREA IN 30 SECONDS";
		_Objectives[33]="PROTECT THE PATROL CAR";
		_Objectives[34]="SUPPORT THE TROOPS (KILL THE ENEMIES BEFORE YOUR TROOP DIES)";
		_Objectives[35]="KILL IN SINGLE SHOT";
		_Objectives[36]="SPOT THE SNIPER AND KILL ";
		
		
		_Objectives[37]="THE TERRORIST TROOPS ARE PLANNING TO MAKE A ATTACK ON SCHOOL. KILL THEM BEFORE THEY ENTER.";
		_Objectives[38]="WE GOT INTEL ON THE IMPORTANT TERRORIST ACTIVIST BEING DROPPED OFF AT A HOTEL. KILL HIM BEFORE HE ENTERS THE HOTEL";
		_Objectives[39]="KILL IN SINGLE SHOT IN 30 SECONDS";
		_Objectives[40]="ONE GUY IS ESCAPING IN THE CAR AFTER ROBBING THE BANK. TAKE HIM OUT";
		_Objectives[41]="THERE IS A SHOOTOUT BETWEEN THE TERRORIST AND OUR TROOPS. KILL THE TERRORIST BEFORE THEY KILL ANY OF OUR TROOPS";
		_Objectives[42]="TRUCK IS CARRYING AN IMPORTANT INTEL. TERRORIST ARE TRYING TO DESTROY IT. PROTECT THE TRUCK";
		_Objectives[43]="A WOMAN IS BEING CHASED BY A ASSASSIN. KILL HIM BEFORE HE GETS HER.";
		_Objectives[44]="CLEAR THE AREA IN 20 SECONDS";
		_Objectives[45]="RESCUE MISSION";
		_Objectives[46]="KILL ALL WITHOUT LETTING OTHERS KNOW";
		
		_Objectives[47]="KILL TERRORIST BEFORE THEY ESCAPE.";
		_Objectives[48]="THERE IS A SHOOTOUT BETWEEN THE TERRORIST AND OUR TROOPS. KILL THE TERRORIST BEFORE THEY KILL ANY OF OUR TROOPS";
		_Objectives[49]="SUPPORT THE TROOPS (KILL THE ENEMIES BEFORE YOUR TROOP DIES)";
		
		// Matches the objective indices one to one; slots 50 to 52 keep the default 0.
		_Rewards = new int[53];
		_Rewards[0]=1;
		_Rewards[1]=3;
		_Rewards[2]=1;
		_Rewards[3]=3;
		_Rewards[4]=4;
		_Rewards[5]=4;
		_Rewards[6]=2;
		_Rewards[7]=2;
		_Rewards[8]=2;
		
		_Rewards[9]=1;
		_Rewards[10]=1;
		_Rewards[11]=2;
		_Rewards[12]=1;
		
		_Rewards[13]=3;
		_Rewards[14]=4;
		_Rewards[15]=1;
		
		_Rewards[16]=4;
		_Rewards[17]=3;
		_Rewards[18]=3;
		
		_Rewards[19]=3;
		_Rewards[20]=4;
		_Rewards[21]=2;
		_Rewards[22]=5;
		_Rewards[23]=2;
		_Rewards[24]=2;
		_Rewards[25]=4;
		_Rewards[26]=3;
		_Rewards[27]=6;
		
		_Rewards[28]=1;
		_Rewards[29]=3;
		_Rewards[30]=2;
		_Rewards[31]=3;
		_Rewards[32]=4;
		_Rewards[33]=4;
		_Rewards[34]=2;
		_Rewards[35]=2;
		_Rewards[36]=2;
		
		_Rewards[37]=1;
		_Rewards[38]=1;
		_Rewards[39]=2;
		_Rewards[40]=1;
		 _Rewards[41]=3;
		_Rewards[42]=4;
		_Rewards[43]=1;
		
		_Rewards[44]=4;
		_Rewards[45]=2;
		_Rewards[46]=3;
		_Rewards[47]=3;
		_Rewards[48]=4;
		_Rewards[49]=5;
		
	}//SetInitObjective..
	
	
}//Class..
