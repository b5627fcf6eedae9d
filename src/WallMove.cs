using UnityEngine;

public class WallMove : MonoBehaviour {

	/// <summary>
	/// Static, so one flag pauses or releases every wall at once, and each wall's Start resets
	/// both.
	/// </summary>
	public static bool run;
	public static bool Die;
	public float MoveSpeed;

	void Start () {
		run = true;
		Die = false;
		MoveSpeed = 500;
	}
	void Update () {
		if (run == true) {
			transform.Translate(Vector3.down * MoveSpeed * Time.deltaTime);
		}
		// Walls below the screen, or every wall once Die is set, go back to the pool.
		if (transform.position.y < -700 || Die == true) {
			ReturnPool ();
		}
		//speed
		if (GUIManager.scoreNum > 280) {
			// Speed rises with the score in steps: for example, a score of 200 gives 700.
			MoveSpeed = 900;
		} else if (GUIManager.scoreNum > 180) {
			MoveSpeed = 700;
		} else if (GUIManager.scoreNum > 80) {
			MoveSpeed = 600;
		} else {
			MoveSpeed = 500;
		}
	}
	public void ReturnPool ()
	{
		this.Recycle ();
	}
}
