/*
 * Drives the in-game HUD, the pause, game-over and start screens, and the three music tracks,
 * reacting to GameEventManager's GameStart and GameOver events. The run distance lives in the
 * static scoreNum, which other scripts raise and reset, and Update turns it and the stored best
 * score into text every frame. The return-to-start handlers restore Time.timeScale and raise
 * GameOver so its bookkeeping runs. They then hide the game-over screen and music it just showed
 * and raise the lowercase gameStart event.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	public tk2dUIItem PauseButton;
	public static float scoreNum;
	public tk2dTextMesh Score;
	// Use this for initialization
	void Start () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		PauseButton.enabled = false;

		StartBG.gameObject.SetActive (true);
		bestscore = PlayerPrefs.GetInt ("bestscore");
	}

	private void GameStart()
	{
		scoreNum = 0;
		pauseBG.gameObject.SetActive (false);
		PauseButton.enabled = true;
		newRecord.gameObject.SetActive (false);
	}
	
	private void GameOver()
	{
		gameMusic.Stop ();
 		PauseButton.enabled = false;
 		OverBG.gameObject.SetActive (true);
 		
 		// The score is truncated, not rounded, so 99.9 is compared and shown as 99.
 		int _scoreNum = (int)scoreNum;
		if (bestscore < _scoreNum) {
			PlayerPrefs.SetInt ("bestscore",_scoreNum );
		    newRecord.gameObject.SetActive (true);
		 	Record.GetComponent<tk2dSpriteAnimator>().Play("score");
		}  
		overMusic.Play();
	}
	public tk2dSprite pauseBG;
	public tk2dSprite OverBG;
	public tk2dSprite StartBG;

	public tk2dTextMesh score;
	
	public GameObject gameStart;
	public GameObject startGUI;
	public AudioSource startMusic;
	public AudioSource gameMusic;
	public AudioSource overMusic;

	public tk2dTextMesh bestScore;
	public tk2dTextMesh bestScore2;
	public GameObject QiutBG;
	public GameObject newRecord ;
	public GameObject Record;
	int bestscore;

	private void quitButton()
	{
		Application.Quit ();
	}

	private void noButton()
	{
		QiutBG.gameObject.SetActive(false);
	}

	private void PauseOnClik()
	{
		// A time scale of zero makes Time.deltaTime zero and holds every WaitForSeconds, so
		// scoring, wall spawning and player coroutines freeze until a handler sets it back to 1.
		Time.timeScale = 0f;
		pauseBG.gameObject.SetActive (true);
		PauseButton.enabled = false;
	}

	private void PauseContinue()
	{
		Time.timeScale = 1f;
		pauseBG.gameObject.SetActive (false);
		PauseButton.enabled = true;
	}

	private void ReStartOnClik()
	{
		gameMusic.Play();
		overMusic.Stop();
		OverBG.gameObject.SetActive (false);
		GameEventManager.triggergameStart ();
	}

	private void returnStartBG()
	{
		Time.timeScale = 1f;
		gameMusic.Stop();
		// Raised after the time scale is restored; this class's own GameOver handler shows OverBG,
		// plays overMusic and may store a best score, which the next lines stop and hide again.
		GameEventManager.triggerGameOver ();
		pauseBG.gameObject.SetActive (false);
		overMusic.Stop();
		OverBG.gameObject.SetActive (false);

		gameStart.gameObject.SetActive(true);
		startGUI.gameObject.SetActive(true);
		startMusic.Play();
		// This is the lowercase gameStart event, separate from GameStart, so the start screen
		// returns rather than a run beginning.
		GameEventManager.triggergameStart ();
	}

	private void PauseToStart()
	{
		gameMusic.Stop ();
		gameStart.gameObject.SetActive(true);
		startGUI.gameObject.SetActive(true);
		startMusic.Play();
		Time.timeScale = 1f;
		GameEventManager.triggerGameOver ();
		overMusic.Stop();
		OverBG.gameObject.SetActive (false);
		pauseBG.gameObject.SetActive (false);
		GameEventManager.triggergameStart ();
	}
	// Update is called once per frame
	void Update () {
		int _scoreNum = (int)scoreNum;
		Score.text = _scoreNum + "m";
		score.text = _scoreNum + "m";
		// Re-read every frame so both best-score labels follow a record written in GameOver.
		bestscore = PlayerPrefs.GetInt ("bestscore");
		bestScore.text =  bestscore + "m";
		bestScore2.text = bestscore + "m";

		if (StartGUI.music) {
			startMusic.volume = 0.8f;
			gameMusic.volume = 0.8f;
			overMusic.volume = 0.8f;
		} else {
			startMusic.volume = 0.0f;
			gameMusic.volume = 0.0f;
			overMusic.volume = 0.0f;
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if((Input.GetKeyUp(KeyCode.Escape)))
			{
				EasySDK.CallExit();
			}
		}
	}
}
