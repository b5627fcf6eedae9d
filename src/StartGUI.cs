/*
 * Runs the title screen. Awake restores the saved mute setting into the static music flag, the
 * speaker icon and three music volumes, and OnEnable starts the title music. Button handlers start
 * a game, open help, share the best score, send feedback or toggle sound.
 */
using UnityEngine;



public class StartGUI : MonoBehaviour {
	public GameObject GameStart,helpBG,startGUI,MainGame;
	public AudioSource startMusic;
	public AudioSource gameMusic;
	public AudioSource overMusic;
	public tk2dSlicedSprite musicbutton;
	public static bool music;
	public tk2dTextMesh bestScore;

	void Awake () {
		// A missing key reads as 0, so sound stays on until the player mutes it once.
		if (PlayerPrefs.GetInt ("music") == 1) {
			music = false;
			musicbutton.GetComponent<tk2dSlicedSprite>().SetSprite("title_icon_speaker_off");
		}else {
			music = true;
			musicbutton.GetComponent<tk2dSlicedSprite>().SetSprite("title_icon_speaker_on");
		}
		if (music) {
			startMusic.volume = 0.8f;
			gameMusic.volume = 0.8f;
			overMusic.volume = 0.8f;
		}else {
			startMusic.volume = 0;
			gameMusic.volume = 0;
			overMusic.volume = 0;
		}

	}
	void OnEnable () {
		startMusic.Play ();
	}

	// Use this for initialization
	void Start () {
	}
	void ShareButton() {
		// The shared message embeds the saved best score, read as an integer from PlayerPrefs.
		EasySDK.CallShare("我在“完美酷跑”中跑了" + PlayerPrefs.GetInt("bestscore") +
			"米!你能超过我么？来试试吧！http://downloads.example/WallPanic_1.apk");
	}
	void fankui () {
		EasySDK.CallFeedBack ();
	}
	void newGame() {
		// The title music stops before the panels switch. The game start event is raised after the
		// main game is shown and both start panels are hidden, and only then does the game music
		// begin.
		startMusic.Stop ();
		MainGame.gameObject.SetActive (true);
		GameStart.gameObject.SetActive (false);
		startGUI.gameObject.SetActive (false);
		GameEventManager.triggergameStart ();
		gameMusic.Play ();
	}
	void help() {
		helpBG.gameObject.SetActive (true);
		startGUI.gameObject.SetActive (false);
	}
	/// <summary>
	/// Flips the saved flag with the same encoding Awake reads, 1 for muted; GUIManager.Update
	/// applies the music volumes from the next frame.
	/// </summary>
	void musicButton() {
		PlayerPrefsController.Instance.ChangeSoundEffectState();
		if (music) {		
			music = false;
			PlayerPrefs.SetInt("music",1);
			musicbutton.GetComponent<tk2dSlicedSprite>().SetSprite("title_icon_speaker_off");
		} else {
			music = true;
			PlayerPrefs.SetInt("music",0);
			musicbutton.GetComponent<tk2dSlicedSprite>().SetSprite("title_icon_speaker_on");
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
