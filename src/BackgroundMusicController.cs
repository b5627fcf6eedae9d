/*
 * Instance hands out the single controller, finding one or creating a new object for it. Awake
 * claims the static slot and keeps that object across scene loads. It destroys any later copy and
 * sets the source's volume from the state saved in PlayerPrefsController.
 */
using UnityEngine;

/// <summary>
/// Singleton that holds the background music's source and survives scene loads; its volume follows
/// the saved background music state.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
	private static BackgroundMusicController instance;
	private AudioSource audioSrc;

	public static BackgroundMusicController Instance
	{
		get
		{
			// A controller created here gets its source and volume in its own Awake.
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;
				if (instance == null)
				{
					GameObject go = new GameObject("BackgroundMusicController");
					instance = go.AddComponent<BackgroundMusicController>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if (instance != this)
		{
			// A duplicate removes its whole object and returns before it touches any audio source.
			Destroy(this.gameObject);
			return;
		}
		audioSrc = gameObject.GetComponent<AudioSource>();
		if (audioSrc == null)
		{
			audioSrc = gameObject.AddComponent<AudioSource>();
		}
		CheckBGMusicState();
	}

	public void CheckBGMusicState()
	{
		// Any state other than turnOn mutes the source, while turnOn gives 0.8.
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
		{
			audioSrc.volume = 0.8f;
		}
		else
		{
			audioSrc.volume = 0.0f;
		}
	}
}
