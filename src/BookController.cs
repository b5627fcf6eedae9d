/*
 * Steps a sprite animator through fifteen tree stages, "tree1" to "tree15", with back and forward
 * buttons whose visibility Update refreshes every frame from the current stage. Start shows stage
 * 1.
 */
using UnityEngine;

public class BookController : MonoBehaviour {
	public tk2dUIItem before,next;
	public tk2dSpriteAnimator tree;
	int treeLV;


	// Use this for initialization
	void Start () {
		treeLV = 1;
		treePlay ();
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
			break;
		}
	}
	/// <summary>
	/// Update hides this button at stage 1 and the next button at stage 15, which keeps stepping
	/// within the 1 to 15 range the switch handles.
	/// </summary>
	void beforeButton () {
		treeLV--;
		treePlay ();
	}

	void nextButton () {
		treeLV++;
		treePlay ();
	}
	void colse () {
		gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		if (treeLV > 1) {
			before.gameObject.SetActive(true);
		}else{
			before.gameObject.SetActive(false);
		}

		if (treeLV < 15) {
			next.gameObject.SetActive(true);
		}else{
			next.gameObject.SetActive(false);
		}

	}
}
