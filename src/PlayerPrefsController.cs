/*
 * Keeps the music, sound-effect and review settings in memory, mirrored in PlayerPrefs. The
 * instance is created and loaded on the first read of Instance. A key missing from PlayerPrefs
 * gets a default of sound on and review off, written back at once. The two audio toggles save the
 * new value and tell the matching audio controller to apply it.
 */
using UnityEngine;

public class PlayerPrefsController {
	
	
	const string Game_BGMusicState =  "Game_BGMusicState";
	const string Game_SoundEffectState = "Game_SoundEffectState";
	const string Game_ReviewState = "Game_ReviewState";
	
	public AudioState bgMusicState;
	public AudioState soundEffectState;
	public ReviewState reviewState;
	
	private static PlayerPrefsController instance;
	public static PlayerPrefsController Instance
	{
		get{
			if(instance == null)
			{
				instance = new PlayerPrefsController();
				instance.GetAllPrefs();
			}			
			return instance;
		}
	}
	
	private void GetAllPrefs()
	{
		if(PlayerPrefs.HasKey(Game_BGMusicState))
		{
			// The stored int is cast straight to the enum with no range check.
			bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
		}
		else
		{
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
		}
		
		if(PlayerPrefs.HasKey(Game_SoundEffectState))
		{
			soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
		}
		else
		{
			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
		}
		
		if(PlayerPrefs.HasKey(Game_ReviewState))
		{
			reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
		}
		else
		{
			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
		}
	}
	
	/// <summary>
	/// Any value other than turnOn, including an unexpected stored int, becomes turnOn.
	/// </summary>
	public void ChangeBgMusicState()
	{
		if(bgMusicState == AudioState.turnOn)
		{
			bgMusicState = AudioState.turnOff;
		}
		else
		{
			bgMusicState = AudioState.turnOn;
		}
		
		PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
		BackgroundMusicController.Instance.CheckBGMusicState();
	}
	
	public void ChangeSoundEffectState()
	{
		if(soundEffectState == AudioState.turnOn)
		{
			soundEffectState = AudioState.turnOff;
		}
		else
		{
			soundEffectState = AudioState.turnOn;
		}
		Debug.Log(soundEffectState);
		PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
		EffectMusicController.Instance.CheckSoundEffectState();
	}
	
	/// <summary>
	/// Only moves Off to On; once On, further calls change nothing.
	/// </summary>
	public void ChangeReviewState()
	{
		if(reviewState == ReviewState.Off)
		{
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
		}
	}
}
