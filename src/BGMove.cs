using UnityEngine;

/// <summary>
/// The scrolling background: it moves down while a run goes on and wraps back up, as CloudMove
/// wraps.
/// </summary>
public class BGMove : MonoBehaviour {
	public static bool run;
	public float BGMoveSpeed;
	// Use this for initialization
	void Start () {
		BGMoveSpeed = 200;
	}
	
	// Update is called once per frame
	void Update () {
		if (run) {
			transform.Translate (Vector3.down * BGMoveSpeed * Time.deltaTime);
		}
		// Wraps at y -1440 back up by one background height, so the background loops.
		if (transform.position.y <= -1440) {
			transform.position += new Vector3(0,1440,0);
		}
	}
}
