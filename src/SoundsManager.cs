/*
 * Persistent audio player. A single instance survives scene loads, adds a pool of AudioSources in
 * Awake, and plays background music and effects on them. Background music switches between sources
 * 0 and 1, with Update fading the old track out and ramping the new one up to musicVolume. Effects
 * take the first idle source. Both volumes are stored in PlayerPrefs and loaded at start, and
 * track changes follow MenuManager state changes and LevelsManager level updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public sealed class SoundsManager : MonoBehaviour
{
	// Singleton
	private static SoundsManager instance;
	static AudioSource audioSource = null;
	
public static SoundsManager Instance
	{
		get{
			if (instance == null) {
				instance = FindObjectOfType (typeof(SoundsManager)) as SoundsManager;

				if (instance != null)
				{
					AudioSource[] audioArr = instance.GetComponents<AudioSource>();
					
					if(audioArr.Length > 1)
						audioSource = audioArr[1];
				}
			}
			
			if(instance == null){
				Debug.LogError("Could not locate SoundsManager object. \n SoundsManager was Generated Automatically.");
			}
			
			return instance;
		}

	}
	
	// shortcuts
	public enum BGSoundEnum
	{
		MenuBGSound=0,
		InGameBGSound1,
		InGameBGSound2,
		InGameBGSound3,
		InGameBGSound4
	}
	
	public enum SoundVariables
	{
		MusicVol,
		SFXVol
	}
	
	[System.Serializable]
	public class BGSound
	{
		public BGSoundEnum soundID;
		public AudioClip soundClip;
	}
	
	[System.Serializable]
	public class InGameSound
	{
		public SoundsEnum soundID;
		public AudioClip soundClip;
	}
	
	public enum SoundsEnum
	{		
		BulletFire = 0,
		BulletWallHit,
		BulletTargetHit,
		BulletDestroy,
		LevelUpgrade,
		GameOver
	}
	
	public float musicVolume = 1.0f;                   // The volume of the music, maintained over several different sounds.
	public float soundEffectsVolume = 1.0f;           // The volume of sound effects.
	
	public BGSound MenuBGMusic;

	public List<BGSound> InGameBGMusic;


	public List<InGameSound> inGameSFX;

	private AudioSource[] allAudioSources;              // All audio sources.

	public int numberOfAudioSources;				//Number of audiosources to be added for sound
	AudioClip backgroundSound;							// audio clip of the background sound
	int currentAudioSourceIndex = 0;					//current Background audio source

	/*
	 * Initialize members
	 * Add the audio sources and load the volume
	 */
	void Awake()
	{
		// Singleton
		if (Instance != this) {
			// Instance resolves to whichever SoundsManager FindObjectOfType returned, so any other
			// copy, such as one in a newly loaded scene, removes itself before building a pool.
			Destroy(gameObject); 							// If another is already exist, destroy self.
			return;
		}
		DontDestroyOnLoad(transform.gameObject);			// don't destroy this object during level load.
		
		// initailize audiosources
		allAudioSources = new AudioSource[numberOfAudioSources];//Create Audio Array
		
		// numberOfAudioSources should be at least 2, since the music crossfade switches between
		// indexes 0 and 1. Those two are also idle candidates for effects in FindFreeAudioSource.
		for (int i=0;i<numberOfAudioSources;i++)
		{
			allAudioSources[i] = gameObject.AddComponent<AudioSource>();//Add Audio Component
			allAudioSources[i].playOnAwake = false;
		}

		// Load audio volumes.
		LoadSoundData();
	}

	public void SetMusicVolume (float volume)
	{
		musicVolume = volume;
		SaveSoundData();
	}

	public void SetSFXVolume (float volume)
	{
		soundEffectsVolume = volume;
		SaveSoundData();
	}

	#region SaveSoundData
	void LoadSoundData ()
	{
		// Stored values take priority. The Inspector values act as defaults when a key is missing,
		// and the keys are the enum names MusicVol and SFXVol.
		musicVolume = PlayerPrefs.GetFloat (SoundVariables.MusicVol.ToString(), musicVolume);
		soundEffectsVolume = PlayerPrefs.GetFloat (SoundVariables.SFXVol.ToString (), soundEffectsVolume);
	}
	
	void SaveSoundData ()
	{
		PlayerPrefs.SetFloat(SoundVariables.MusicVol.ToString(), musicVolume);
		PlayerPrefs.SetFloat(SoundVariables.SFXVol.ToString(), soundEffectsVolume);
		// Writes to disk at once, so a toggle change persists even if the app is closed abruptly.
		PlayerPrefs.Save();
	}
	#endregion

	#region Play
	/// <summary>
	/// init is called to stop any audio when the game is initialized
	/// </summary>
	public void Init()
	{
		//Stop all current audio clips
		for (int i=0;i<allAudioSources.Length;i++)
		{
			if (allAudioSources != null && allAudioSources[i] != null)
			{
				allAudioSources[i].Stop();
				allAudioSources[i].clip = null; 
			}	
		}

		//set current background source to 0
		currentAudioSourceIndex = 0;
	}

	public void PlayMenuBGMusic ()
	{
		PlayBackgroundMusic (BGSoundEnum.MenuBGSound,true);
	}
	/// <summary>
	/// Play audio as background sound
	/// </summary>
	/// <param name="soundID">Sound ID.</param>
	/// <param name="shouldLoop">If set to <c>true</c> should loop.</param>
	public void PlayBackgroundMusic(BGSoundEnum soundID, bool shouldLoop)
	{
		BGSound tempSound;

		// Menu music comes from its own field. In-game tracks are looked up by ID in
		// InGameBGMusic.
		if (soundID == BGSoundEnum.MenuBGSound){
			tempSound = MenuBGMusic;
		}else {
			tempSound = InGameBGMusic.Find (delegate(BGSound s) {
				return s.soundID == soundID;
			});

		}

		// Asking for the clip already set as background returns early, so re-entering the HUD does
		// not restart the same track.
		if (backgroundSound != null && backgroundSound == tempSound.soundClip){
			Debug.LogError ("already playing same sound");
			return;
		}

		backgroundSound = tempSound.soundClip;

		if (backgroundSound != null)
		{
			// If the current source is busy, the new clip goes to the other source of the 0/1
			// pair, and fadePlaySound makes Update fade out the old one. Both branches start the
			// new source at volume 0 so that Update ramps it up.
			if(allAudioSources[currentAudioSourceIndex].isPlaying){
				fadePlaySound = true;
				
				if (currentAudioSourceIndex == 0)
					currentAudioSourceIndex++;
				else
					currentAudioSourceIndex = 0;
				
				allAudioSources[currentAudioSourceIndex].volume = 0f;
				allAudioSources[currentAudioSourceIndex].clip = backgroundSound;
				allAudioSources[currentAudioSourceIndex].loop = shouldLoop;
				allAudioSources[currentAudioSourceIndex].Play();
			}
			else
			{
				allAudioSources[currentAudioSourceIndex].volume = 0f;
				allAudioSources[currentAudioSourceIndex].clip = backgroundSound;
				allAudioSources[currentAudioSourceIndex].loop = shouldLoop;
				allAudioSources[currentAudioSourceIndex].Play();
			}
		}
	}
	
	public void StopBackgroundMusic()
	{
		if (backgroundSound != null)
		{
			// Passing false stops every source playing this clip and leaves coroutines running.
			StopSound (backgroundSound, false);
			backgroundSound = null;
		}
	}
	
	bool fadePlaySound;
	// Update is called once per frame
	void Update ()
	{
		// Fades out whichever of sources 0 and 1 is not current, at the same rate, and stops it at
		// 0. If that source has already stopped, its volume is reset to musicVolume for its next use.
		if (fadePlaySound)
		{
			if (currentAudioSourceIndex == 0)
			{
				if (allAudioSources[1].isPlaying)
				{
					// Loses deltaTime per frame, so a track at volume 1 fades out in about one
					// second.
					allAudioSources[1].volume -= Time.deltaTime;
					
					if (allAudioSources[1].volume <= 0)
					{
						allAudioSources[1].Stop ();
						fadePlaySound = false;
					}
				}
				else
				{
					allAudioSources[1].Stop ();
					allAudioSources[1].volume = musicVolume;
					fadePlaySound = false;
				}
			}
			else
			{
				if (allAudioSources[0].isPlaying)
				{
					allAudioSources[0].volume -= Time.deltaTime;
					
					if (allAudioSources[0].volume <= 0)
					{
						allAudioSources[0].Stop ();
						fadePlaySound = false;
					}
				}
				else
				{
					allAudioSources[0].Stop ();
					allAudioSources[0].volume = musicVolume;
					fadePlaySound = false;
				}
			}
		}


		// Raises the current source by deltaTime per frame until it reaches musicVolume, then
		// clamps it there. With musicVolume at 1 the fade-in takes about a second, and with
		// musicVolume at 0 the source is held silent.
		if (allAudioSources[currentAudioSourceIndex].volume < musicVolume)
			allAudioSources[currentAudioSourceIndex].volume += Time.deltaTime;
		else if (allAudioSources[currentAudioSourceIndex].volume > musicVolume)
			allAudioSources[currentAudioSourceIndex].volume = musicVolume;
	}
	
	public void PauseCurrentBGSound()
	{
		// Only the current background source is paused; effects keep playing.
		if (allAudioSources[currentAudioSourceIndex].isPlaying)
			allAudioSources[currentAudioSourceIndex].Pause();
	}
	
	public void ResumeCurrentBGSound()
	{
		if (!allAudioSources[currentAudioSourceIndex].isPlaying)
			allAudioSources[currentAudioSourceIndex].Play();
	}

	public void PauseAllSounds()
	{
		for (int i=0;i<allAudioSources.Length;i++)
			allAudioSources[i].Pause();
	}

	public void PlayAllSounds()
	{
		for (int i=0;i<allAudioSources.Length;i++)
			allAudioSources[i].UnPause();
	}

	/// <summary>
	/// Plays the sound effect. Also appends it in a sequence.,
	/// </summary>
	/// <param name="soundID">Sound ID.</param>

	public void PlaySoundEffect(SoundsEnum soundID,float repeatAfter)
	{
		// Plays once now and once more after repeatAfter seconds: two plays in all.
		PlaySound (GetSoundClipFromID(soundID), soundEffectsVolume,false,true);
		// The delayed play runs as a coroutine, so a StopSound call that stops the first match
		// only, which calls StopAllCoroutines, cancels a pending repeat.
		StartCoroutine (RepeatingSound (soundID, repeatAfter));
	}
	IEnumerator RepeatingSound (SoundsEnum soundID,float repeatTime)
	{
		yield return new WaitForSeconds(repeatTime);
		PlaySound (GetSoundClipFromID(soundID), soundEffectsVolume,false,true);
	}

	public void PlaySoundEffect(SoundsEnum soundID, bool loop = false)
	{
		PlaySound (GetSoundClipFromID(soundID), soundEffectsVolume, loop, true);
	}

	public void PlayMusic(SoundsEnum soundID, bool loop = true)
	{
		// Goes through the non-forced path, so nothing new starts when the clip is already playing
		// on some source.
		PlaySound (soundID, musicVolume, loop);
	}

	public void StopAllSounds()
	{
		for (int i=0;i<allAudioSources.Length;i++)
			allAudioSources[i].Stop();
	}
	
	AudioClip GetSoundClipFromID (SoundsEnum soundID)
	{
		InGameSound tempSound = null;

		// Returns the clip of the first entry with that ID, or null when none is listed. PlaySound
		// then plays nothing.
		if ((tempSound = inGameSFX.Find (delegate(InGameSound sound) {
			return sound.soundID == soundID;
		})) != null)
		{
			return tempSound.soundClip;
		}

		return null;
	}

	public float GetSoundClipLength(SoundsEnum soundID)
	{
		InGameSound tempSound = null;

		if ((tempSound = inGameSFX.Find (delegate(InGameSound sound) {
			return sound.soundID == soundID;
		})) != null)
		{
			// An ID with no entry gives a length of 0.
			return tempSound.soundClip.length;
		}
		
		return 0;
	}

	void PlaySound(SoundsEnum soundID, float volume, bool loop)
	{
		PlaySound (GetSoundClipFromID(soundID), volume, loop, false);
	}
	
	public void PlaySound (SoundsEnum soundID, bool loop)
	{
		PlaySound (GetSoundClipFromID (soundID), loop);
	}
	public void PlaySound (SoundsEnum soundID)
	{
		PlaySound (GetSoundClipFromID (soundID));
	}
	public void PlaySound (AudioClip clip)
	{
		PlaySound (clip, false);
	}
	public void PlaySound (AudioClip clip, bool loop)
	{
		// These short overloads play at a fixed volume of 1.0 rather than soundEffectsVolume, and
		// they are not forced.
		PlaySound (clip, 1.0f, loop);
	}
	public void PlaySoundWithRepeat(SoundsEnum soundID)
	{
		PlaySound (GetSoundClipFromID(soundID), soundEffectsVolume, false,true);
	}

	public void PlaySoundWithRepeat(SoundsEnum soundID,float volumePercentage)
	{
		// volumePercentage is out of 100. For example, 50 with soundEffectsVolume at 0.8 gives 0.5
		// × 0.8 = 0.4.
		PlaySound (GetSoundClipFromID (soundID), volumePercentage/100f * soundEffectsVolume, false,true);
	}

	public void PlaySound(AudioClip clip, float volume, bool loop,bool mustPlay = false)
	{
		// Unless mustPlay is set, a clip already playing on any source is not started a second
		// time. Forced plays can overlap copies of the same clip.
		if (!mustPlay)
		for (int i=0;i<allAudioSources.Length;i++)
		{
			if (allAudioSources [i].clip == clip && allAudioSources [i].isPlaying) {
				return;
			}
		}

		AudioSource source = FindFreeAudioSource();
		// When every source is busy the sound is dropped, and a null clip is ignored.
		if (source != null && clip != null)
		{
			source.clip = clip;
			source.loop = loop;
			source.volume = volume;
			source.Play();
		}
	}
	#endregion
	#region Stop
	
	public void StopSound(SoundsEnum soundID,bool stopFirstFindOnly = true)
	{
		StopSound (GetSoundClipFromID (soundID),stopFirstFindOnly);
	}

	public void StopSound (AudioClip clip,bool stopFirstFindOnly)
	{
		foreach (AudioSource source in allAudioSources)
		{
			if (source.isPlaying && source.clip == clip)
			{

				source.Stop();
				// Stopping the first match only also cancels every coroutine on this object,
				// including pending PlaySoundEffect repeats for other clips.
				if (stopFirstFindOnly)
				{
					StopAllCoroutines ();
					break;
				}
			}
		}
		clip = null;
	}

	#endregion
	
	#region HelperMethods
	AudioSource FindFreeAudioSource()
	{
		if (allAudioSources == null)
			return null;

		int i = 0;

		for (; i < allAudioSources.Length; i++)
		{
			// Scans from index 0, so the lowest-index idle source wins, the background pair
			// included. Returns null when all sources are playing.
			if (!allAudioSources[i].isPlaying)
				break;
		}

		if (i < allAudioSources.Length)
			return allAudioSources[i];

		return null;
	}
	#endregion

	#region Event Subscription

	void OnEnable ()
	{

		// Active only while the object is enabled. OnDisable removes the handlers, which works
		// because delegates to the same method compare equal, so a new Action wrapper removes the
		// earlier one.
		MenuManager.OnMenuStateChanged += new Action<MenuStates>(HandleOnMenuStateChanged);

		LevelsManager.OnLevelUpdated+=new Action<int>(LevelsManager_OnLevelUpdated);
	}

	void OnDisable ()
	{
		MenuManager.OnMenuStateChanged -= new Action<MenuStates>(HandleOnMenuStateChanged);
		LevelsManager.OnLevelUpdated -= new Action<int>(LevelsManager_OnLevelUpdated);
	}

	void LevelsManager_OnLevelUpdated (int levelID)
	{
		// Level IDs of 1 or less change nothing here, and 2 and 3 pick tracks 2 and 3. Any ID
		// above 3, such as 99 from StartChallengingLevel, picks track 4.
		if (levelID == 2)
			PlayBackgroundMusic (BGSoundEnum.InGameBGSound2,true);
		else if (levelID == 3)
			PlayBackgroundMusic (BGSoundEnum.InGameBGSound3,true);
		else if (levelID > 3)
			PlayBackgroundMusic (BGSoundEnum.InGameBGSound4,true);
	}

	void HandleOnMenuStateChanged (MenuStates newMenuState)
	{
		switch (newMenuState) {
		// HUD plays track 1 in Arcade and track 4 in any other mode. FinishMenu silences music.
		case MenuStates.HUDMenu:
			if(GameManager.Instance.Mode == GameManager.GameMode.Arcade)
				PlayBackgroundMusic (BGSoundEnum.InGameBGSound1,true);
			else
				PlayBackgroundMusic (BGSoundEnum.InGameBGSound4,true);
			break;
		case MenuStates.FinishMenu:
			StopBackgroundMusic();
			break;
		case MenuStates.MainMenu:
			PlayMenuBGMusic();
			break;
		}
	}
	#endregion
}
