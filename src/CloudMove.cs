using UnityEngine;

public class CloudMove : MonoBehaviour {
	public float BGMoveSpeed;
	// Use this for initialization
	void Start () {
		BGMoveSpeed = 20;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.right * BGMoveSpeed * Time.deltaTime);
		// Wraps at x 550 back by 900 to x 550-900 = -350, so the cloud loops across the screen.
		if (transform.position.x >= 550) {
			transform.position += new Vector3(-900,0,0);
		}
	}
}
