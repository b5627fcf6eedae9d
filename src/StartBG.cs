/*
 * Shows the tap-to-start screen with a pulsing tap hint; a tap hides it, shows the player and
 * raises GameStart. The lowercase gameStart event brings it back with the score reset.
 */
using UnityEngine;
using System.Collections;

public class StartBG : MonoBehaviour {
	public GameObject tapColor;
	public GameObject player;
	bool add;
	// Use this for initialization
	void Start () {
		GameEventManager.gameStart += gameStart;
		tapColor.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
	}

	void gameStart()
	{
		gameObject.SetActive (true);
		player.gameObject.SetActive(false);
		add = false;
		GUIManager.scoreNum = 0;
		// Deactivating this object in OnMouseDown stops the coroutine, so each gameStart begins
		// one fresh pulse loop.
		StartCoroutine ("ColorChange");
	}
	
	IEnumerator ColorChange()
	{
		while (true) {
			while(!add)
			{
				yield return new WaitForSeconds(0.1f);
				// Alpha falls by 0.1 every 0.1 s until it is under 0.01, then after 0.5 s rises by
				// 0.9 every 0.2 s until it exceeds 0.9.
				tapColor.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, 0.1f);
				if(tapColor.GetComponent<tk2dSprite>().color.a < 0.01f)
				{
					yield return new WaitForSeconds(0.5f);
					add = true;
				}
			}
			while(add)
			{
				yield return new WaitForSeconds(0.2f);
				tapColor.GetComponent<tk2dSprite>().color += new Color(0, 0, 0, 0.9f);
				if(tapColor.GetComponent<tk2dSprite>().color.a > 0.9f)
				{
					add = false;
				}
			}
		}
	}
	void OnMouseDown()
	{
		gameObject.SetActive (false);
		player.gameObject.SetActive(true);
 		GameEventManager.triggerGameStart ();
	}
	// Update is called once per frame
	void Update () {
	     
	}
	
}
