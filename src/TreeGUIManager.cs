/*
 * Menu panel for the tree screen. Help and book open overlays above it. newGame hides it and the
 * start screen, shows the main game and fires the game start event. retrunStart goes back to the
 * start screen with its music.
 */
using UnityEngine;

public class TreeGUIManager : MonoBehaviour {
	public GameObject helpBG,gameStart,Maingame,bookBG;
	public AudioSource startMusic;
	public AudioSource gameMusic;
	// Use this for initialization
	void Start () {
	
	}
	void help() {
		helpBG.gameObject.SetActive (true);

	}
	void book() {
		bookBG.gameObject.SetActive (true);
	}
		
	void newGame() {
		gameMusic.Play();
		gameObject.SetActive (false);
		gameStart.gameObject.SetActive (false);
		Maingame.gameObject.SetActive (true);
		GameEventManager.triggergameStart ();
	}
	void retrunStart () {
		gameObject.SetActive (false);
		gameStart.gameObject.SetActive(true);
		startMusic.Play ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
