/*
 * Grows a persistent tree by tapping. Each tap while water remains spends a tenth of the water,
 * plays a kettle animation and adds growth, and a full growth bar advances the stage with a burst
 * animation. Stage and growth are saved to PlayerPrefs and restored in Start, but water refills to
 * full on every Start. Update mirrors growth and water into the width and height of two clipped
 * bars.
 */
using UnityEngine;
using System.Collections;

public class TreeBGController : MonoBehaviour {
	public GameObject Kettle;
	tk2dSpriteAnimator kettle;

	public tk2dClippedSprite growp,water;
	public tk2dSpriteAnimator tree;
	public tk2dSpriteAnimator Bomb;
	public GameObject endBG;
	int treeLV;
	float growpNum,waterNum;
	// Use this for initialization
	void Start () {
		endBG.gameObject.SetActive (false);
		growpNum = PlayerPrefs.GetFloat("growpNum");
		waterNum = 1f;
		treeLV = 1;
		// The saved stage; an unsaved key keeps the default of 1, so a first run starts at
		// stage 1.
		treeLV = PlayerPrefs.GetInt("treeLV", treeLV);
		treePlay ();
		kettle = Kettle.GetComponent<tk2dSpriteAnimator> ();
	}

	void treePlay () {
	
		switch (treeLV) {
		case 1:
			tree.Play ("tree1");
			break;
		case 2:
			tree.Play ("tree2");
			break;
		case 3:
			tree.Play ("tree3");
			break;
		case 4:
			tree.Play ("tree4");
			break;
		case 5:
			tree.Play ("tree5");
			break;
		case 6:
			tree.Play ("tree6");
			break;
		case 7:
			tree.Play ("tree7");
			break;
		case 8:
			tree.Play ("tree8");
			break;
		case 9:
			tree.Play ("tree9");
			break;
		case 10:
			tree.Play ("tree10");
			break;
		case 11:
			tree.Play ("tree11");
			break;
		case 12:
			tree.Play ("tree12");
			break;
		case 13:
			tree.Play ("tree13");
			break;
		case 14:
			tree.Play ("tree14");
			break;
		case 15:
			tree.Play ("tree15");
			// Stage 15 also shows the ending panel. newTree hides that panel and resets stage,
			// growth and water, saving stage and growth.
			endBG.gameObject.SetActive(true);
			break;
		}
	}
	void newTree() {
		endBG.gameObject.SetActive (false);
		waterNum = 1f;
		treeLV = 1;
		growpNum = 0;
		treePlay ();
		PlayerPrefs.SetInt("treeLV",treeLV);
		PlayerPrefs.SetFloat("growpNum",growpNum);
	}
	IEnumerator playWater() {
		Kettle.gameObject.SetActive (true);
		kettle.Play ("Kettle");
		yield return new WaitForSeconds(1);
		Kettle.gameObject.SetActive (false);
	}
	IEnumerator bomb() {
		Bomb.gameObject.SetActive (true);
		Bomb.Play ();
		yield return new WaitForSeconds(1);
		Bomb.gameObject.SetActive (false);
	}
	void OnMouseDown()
	{
		if (waterNum > 0) {
			waterNum -= 0.1f;
			StartCoroutine("playWater");
			// Growth per tap shrinks as the stage rises. At stage 1 each tap adds 0.15, so the
			// seventh tap reaches 1.05 and levels up. At stage 2 each tap adds 0.075 and needs
			// fourteen taps, more than one full water bar of about ten taps.
			growpNum += 0.15f/treeLV;
			if(growpNum > 1){
				Debug.Log("11");
				growpNum = 0;
				treeLV++;
				StartCoroutine("bomb");
				treePlay ();
				PlayerPrefs.SetInt("treeLV",treeLV);
			}
			PlayerPrefs.SetFloat("growpNum",growpNum);
		}
	}
	// Update is called once per frame
	void Update () {
		growp.ClipRect = new Rect (0, 0, growpNum, 1);
		water.ClipRect = new Rect (0, 0, 1, waterNum);

	}

}
