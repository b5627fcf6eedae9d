using UnityEngine;

public class Help : MonoBehaviour {
	public GameObject helpBG,startGUI;
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Closing help returns the player to the start menu.
	/// </summary>
	void OnMouseDown() {

		helpBG.gameObject.SetActive (false);
		startGUI.gameObject.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
