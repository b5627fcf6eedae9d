using UnityEngine;

/// <summary>
/// Singleton that plays one-shot effects from the main camera's position and survives scene loads,
/// so effects keep playing across scenes.
/// </summary>
public class EffectMusicController : MonoBehaviour
{
	private static EffectMusicController instance;
	private GameObject cameraTemp;
	private AudioSource audioSrc; // The audio source component used to play the one shot effects
	private AudioClip buttonAudioClip;

	public static EffectMusicController Instance
	{
		get
		{
			// Finds an existing controller or creates one on a new object, so callers always get a
			// usable instance.
			if (instance == null)
			{
				// Attempt to find
				instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
				if (instance == null)
				{	// If still can't be found, create an empty object and attach an audio controller component to it
					GameObject go = new GameObject("AudioController");
					instance = go.AddComponent<EffectMusicController>();
				}
			}
			return instance;
		}
	}
	 
	void Awake()
	{
		cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		
		// The first controller to wake keeps itself; later duplicates destroy themselves and
		// return before Setup.
		if (instance == null)
		{	//If no previous instance exists, become this instance.
			instance = this; 
			DontDestroyOnLoad(this.gameObject); // Remain on this object (for changing scenes)

			// Load some audio defaults
			buttonAudioClip = (AudioClip)Resources.Load("button_click");
		}
		else if (instance != this)
		{	// If a current instance of this object already exists, destroy this new one
			Destroy(this.gameObject);
			return;
		}
		
		// do any required setup
		Setup();
	}

	private void Setup()
	{
		if(audioSrc == null)
		{	// Try to get an audio source
			audioSrc = gameObject.GetComponent<AudioSource>();
		}
		// The saved sound switch is applied only when the source is added here; an existing source
		// keeps its volume until CheckSoundEffectState runs.
		if(audioSrc == null)
		{	// If there is no audio source on this game object, add one
			audioSrc = gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;
			
			CheckSoundEffectState();
		}
	}

	public void Play(AudioClip clip)
	{
		if(camera == null)
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot(clip);
	}
	
	public void Stop()
	{
		audioSrc.Stop();
	}
	
	public void PlayButtonAudio()
	{
		if(camera == null)
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		gameObject.transform.position = cameraTemp.transform.position;
		audioSrc.PlayOneShot(buttonAudioClip);
	}
	
	/// <summary>
	/// Muting is done by volume only: 0.5 when on, 0 when off.
	/// </summary>
	public void CheckSoundEffectState()
	{
		if(PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
		{
			audioSrc.volume = 0.5f;
		}
		else
		{
			audioSrc.volume = 0.0f;
		}
	}
}
