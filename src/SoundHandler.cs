/*
 * Plays music and sound effects by clip name: music loops on this object's AudioSource, and
 * effects play one-shot on the main camera's AudioSource. Awake registers the static instance,
 * starts music, then applies the saved Music and SFX mute settings. Lookups scan the clip arrays
 * by name, and requests made while a channel is muted are skipped rather than only silenced.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
	//game audios
	public AudioClip[]		_AudioClip;
	public AudioClip[]		_BgSounds;
	private AudioClip	    maAudioClipOnDelay;
	//audio source for sound activation
	private AudioSource		mMusicSource;
	private AudioSource		mSFXSource;
	private bool			mbIsMusicMute		= false;
	private bool			mbIsSFXMute			= false;
	public static SoundHandler instance;
	

	private float			mfDelayTime;
	bool IsGameplayActive = false;
	//#####MONOBehaviour functions#####
	
	void Awake()
	{
		instance = this;
		//cache componenets
		mMusicSource		= this.GetComponent<AudioSource>();
		// Requires a camera tagged MainCamera that carries an AudioSource when Awake runs.
		mSFXSource			= Camera.main.GetComponent<AudioSource>();
		
		Init();
		CheckSoundMute();
	}
	
	public void CheckSoundMute()
	{
		// Missing keys change nothing: with no Music key the first test reads 1 and the second
		// reads 0, so neither matches; a stored 0 mutes and a stored 1 unmutes.
		if (PlayerPrefs.GetInt("Music", 1) == 0)
		{
			SetMute(1, true);
		}
		if (PlayerPrefs.GetInt("Music") == 1)
		{
			SetMute(1, false);
		}
		
		if (PlayerPrefs.GetInt("SFX", 1) == 0)
		{
			SetMute(2, true);
		}
		if (PlayerPrefs.GetInt("SFX") == 1)
		{
			SetMute(2, false);
		}
	}
	//init
	void Init()
	{
		SetMusic("Menutune");
		// Each matching SetMusic call replaces the clip, so the second name, if found, is the one
		// left playing.
		SetMusic("SniperTune");
	}
	
	//Set State
	public void SetMute(int id, bool pState)
	{
		if(id == 1)
		{
			mbIsMusicMute = pState;
			mMusicSource.mute = pState;
		}
		if(id == 2)
		{
			mbIsSFXMute = pState;
			mSFXSource.mute = pState;
		}
	}

	//Playing Sound Effects
	public void SetSfx(string pAudioName)
	{
		if(!mbIsSFXMute)
		{
			for(int iCount = 0; iCount < _AudioClip.Length; iCount++)
			{
				// All same-named clips play; no match plays nothing.
				if(_AudioClip[iCount].name == pAudioName)
				{
					AudioClip clip = _AudioClip[iCount];
					mSFXSource.PlayOneShot(clip, 1);
				}
			}
		}
	}

	public void SetSfx(string pAudioName, float pVolumeScale)
	{
		if(!mbIsSFXMute)
		{
			for(int iCount = 0; iCount < _AudioClip.Length; iCount++)
			{
				if(_AudioClip[iCount].name == pAudioName)
				{
					AudioClip clip = _AudioClip[iCount];
					mSFXSource.PlayOneShot(clip, pVolumeScale);
				}
			}
		}
	}

	public void SetSfxWithDelay(string pAudioName, float pDelay)
	{
		if(!mbIsSFXMute)
		{
			for(int iCount = 0; iCount < _AudioClip.Length; iCount++)
			{
				if(_AudioClip[iCount].name == pAudioName)
				{
					// Only one delayed clip is held, so a second call before the first Invoke
					// fires makes both play the later clip.
					maAudioClipOnDelay = _AudioClip[iCount];
					Invoke ("SetOnDelay", pDelay);
				}
			}
		}
	}

	private void SetOnDelay()
	{
		mSFXSource.PlayOneShot(maAudioClipOnDelay, 1);
	}
	
	//Playing Music
	public void SetMusic(string pAudioName)
	{
		if(!mbIsMusicMute)
		{
			for(int iCount = 0; iCount < _BgSounds.Length; iCount++)
			{
				if(_BgSounds[iCount].name == pAudioName)
				{
					AudioClip clip = _BgSounds[iCount];
					mMusicSource.clip = clip;
					mMusicSource.Play();
					mMusicSource.loop = true;
				}
			}
		}
	}

	public void SetActiveGamePlayAudio(bool pState)
	{
		IsGameplayActive = pState;
		mfDelayTime = Time.time + Random.Range(5f, 12f);
	}
	
	public void OnGameOverAudio()
	{
		int randomPlayerAudio = 0;
		switch (randomPlayerAudio) {		
		case 0:
			SetSfx ("Sniper radio commands-Nice shot mission accomplished");
			break;
			
		case 1:
			SetSfx ("Sniper radio commands-Good kill");
			break;		
		default:
			break;

		}
	}
}
