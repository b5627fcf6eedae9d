/*
 * Pages through three help images on successive clicks and hides itself on the fourth click,
 * resetting the counter so that reopening starts again at the first page.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {
	public tk2dSprite help;
	int count;
	// Use this for initialization
	void Start () {
		count = 0;
	}
	void OnMouseDown()
	{
		if (count == 0) {
			help.GetComponent<tk2dSprite>().SetSprite("other_help_1");
		}else if (count == 1) {
			help.GetComponent<tk2dSprite>().SetSprite("other_help_2");
		}else if (count == 2) {
			help.GetComponent<tk2dSprite>().SetSprite("other_help_3");
		}else if (count == 3) {
			gameObject.SetActive(false);
		}

		if (count < 3) {
			count++;
		}else{
			count = 0;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
