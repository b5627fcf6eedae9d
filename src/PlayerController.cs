/*
 * Runs the player during a run: it adds distance to the shared score, moves the player by
 * horizontal drag, starts a jump on mouse release and reacts to wall triggers with a stumble or a
 * death. The Status field decides which contacts hurt and which animations may finish. The timed
 * coroutines re-check Status after their waits, because a later contact can set it to die in the
 * meantime. Both death coroutines end by raising GameOver, which GameController, GUIManager and
 * this class handle.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {
	public STATUS Status = STATUS.run;

	public Transform border_up;
	public Transform border_down;
	public Transform border_left;
	public Transform border_right;
	
	public float HeroSpeed = 10f;
	private bool isMouseDown = false;
	public tk2dSpriteAnimator effect;
	Vector3 LastMousePostion = Vector3.zero;

	private tk2dSpriteAnimator playerAnimation;
	private tk2dSprite playerSprite;
	private bool run;

	public AudioClip jump;
	public AudioClip dowm;
	public AudioClip wall;
	public AudioClip enter;
	void Start () {
		run = false;
		playerAnimation = GetComponent<tk2dSpriteAnimator>();
		playerSprite = GetComponent<tk2dSprite> ();
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
	}

	private void GameStart()
	{
		BGMove.run = true;
		WallMove.run = true;
		run = true;
		Status = STATUS.run;
		playerAnimation = GetComponent<tk2dSpriteAnimator>();	
		playerSprite = GetComponent<tk2dSprite> ();
		transform.localScale = new Vector3 (1, 1, 1);
		playerAnimation.Play("PlayerRun");
	}

	private void GameOver()
	{
		run = false;
		transform.position = new Vector3(0, -250, 0);
	}

	IEnumerator playJump()
	{
		yield return new WaitForSeconds (0.02f);
		EffectMusicController.Instance.Play(jump);
		if (Status != STATUS.die) {
			playerAnimation.Play ("PlayerJump");
			Status = STATUS.jump;
			transform.localScale = new Vector3 (1.1f, 1.1f, 1);
			yield return new WaitForSeconds (0.05f);
			transform.localScale = new Vector3 (1.2f, 1.2f, 1);
			yield return new WaitForSeconds (0.05f);
			transform.localScale = new Vector3 (1.3f, 1.3f, 1);
			yield return new WaitForSeconds (0.05f);
			transform.localScale = new Vector3 (1.4f, 1.4f, 1);
			yield return new WaitForSeconds (0.05f);
			transform.localScale = new Vector3 (1.3f, 1.3f, 1);
			yield return new WaitForSeconds (0.05f);
			transform.localScale = new Vector3 (1.2f, 1.2f, 1);
			yield return new WaitForSeconds (0.05f);
			// Each step re-tests Status because playCrouch or playerDie may have set die during
			// the scaling, and a dead player keeps the scale its death sequence gave it.
			if (Status != STATUS.die && run) {
				transform.localScale = new Vector3 (1, 1, 1);
			}
			if (Status != STATUS.die) {
				Status = STATUS.run;
			}
			if (Status != STATUS.die && run) {
				playerAnimation.Play ("PlayerRun");
			}
		}
	}

	IEnumerator playStumble()
	{
		playerAnimation.Play("PlayerStumble");
		Status = STATUS.stumble;
		EffectMusicController.Instance.Play(enter);
		transform.localScale = new Vector3 (0.8f, 0.8f, 1);
		yield return new WaitForSeconds (0.22f);
		// Only a stumble that still runs ends here: a jump or a death since then keeps its state
		// and scale.
		if(Status==STATUS.stumble)
		{
			transform.localScale = new Vector3 (1, 1, 1);
			Status = STATUS.run;
			playerAnimation.Play("PlayerRun");
		}
	}

	IEnumerator playCrouch()
	{
		transform.position +=new Vector3 (0, 0, -2);
		run = false;
		// Status is set before the first wait, so no tap or trigger acts during the crash
		// sequence.
		Status = STATUS.die;
		yield return new WaitForSeconds (0.05f);
		playerAnimation.Play("PlayerCrouch");
		EffectMusicController.Instance.Play(wall);
		effect.gameObject.SetActive(true);
		effect.Play ("Effect");
		yield return new WaitForSeconds (0.1f);
		transform.localScale = new Vector3 (1.2f, 1.2f, 1);
		playerSprite.SetSprite ("main_player_die");
		yield return new WaitForSeconds (0.1f);
		effect.gameObject.SetActive(false);
		yield return new WaitForSeconds (0.2f);
		// About 0.45 s of scaled time passes between the crash and GameOver.
		GameEventManager.triggerGameOver();
	}

	IEnumerator playerDie()
	{
		playerAnimation.Play("PlayerStumble");
		transform.localScale = new Vector3 (1.3f, 1.3f, 1);

		EffectMusicController.Instance.Play(dowm);
		yield return new WaitForSeconds (0.2f);
		playerSprite.SetSprite ("main_player_stumble_2");
		// Status becomes die only after 0.2 s, so until then Update keeps scoring and taking
		// input.
		Status = STATUS.die;
		yield return new WaitForSeconds (0.15f);
		GameEventManager.triggerGameOver();
	}

	private void OnTriggerEnter(Collider other)
	{
		// Setting die here also makes the wall1 and wall2 checks below skip for this same contact.
		if (other.tag == "mainwall" && Status != STATUS.die ) {
			Status = STATUS.die;
			WallMove.run = false;
			BGMove.run = false;
			StartCoroutine("playCrouch");		
		}

		// A wall1 contact is only a stumble on the ground; touching one mid-jump kills.
		if (other.tag == "wall1" && Status != STATUS.die) {			
			if(Status!=STATUS.jump)
			{
				StartCoroutine ("playStumble");		
			}
			else
			{
				StartCoroutine("playerDie");
			}
		}
		// A wall2 contact kills on the ground and is passed without effect while jumping.
		if (other.tag == "wall2" && Status!=STATUS.jump && Status != STATUS.die) {
			StartCoroutine("playerDie");
		}
	}

	IEnumerator Jump()
	{
		transform.position =new Vector3(transform.position.x,-200f,-2);
		StartCoroutine("playJump");
		yield return new WaitForSeconds (0.8f);
		transform.position =new Vector3(transform.position.x,-250f,0);
	}

	// Update is called once per frame
	void Update () {
		if (Status != STATUS.die && run) {
			GUIManager.scoreNum += Time.deltaTime * 5;
		}
		// Input is ignored until the score passes 1, about 0.2 s into a run.
		if (Status != STATUS.die && run && GUIManager.scoreNum > 1) {

			// Any release, including the one that ends a drag, starts a jump unless one is already
			// under way.
			if (Input.GetMouseButtonUp (0) && Status != STATUS.die && run){
				
				if (Status != STATUS.jump) {
					StartCoroutine("Jump");
				}

			}

			if (Input.GetMouseButtonDown (0) && Status != STATUS.die && run) {
					isMouseDown = true;
			
			}
			if (Input.GetMouseButtonUp(0) && Status != STATUS.die && run) {
					isMouseDown = false;
					LastMousePostion = Vector3.zero;
			
			}
	
			if (isMouseDown) {
				// Vector3.zero marks that there is no previous sample, so the first frame of a
				// drag only records the point; each later frame moves the player by the pointer's
				// change in world space.
				if (LastMousePostion != Vector3.zero) {
						transform.position += Camera.main.ScreenToWorldPoint(Input.mousePosition) - LastMousePostion;
	
			

				}
				LastMousePostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		
			}
			CheckPosition ();
		}
		if (Status == STATUS.die) {
			WallMove.run = false;
			BGMove.run = false;
		}


	}
	
	
	private void CheckPosition()
	{
		float x = transform.position.x;
		if(x <= border_left.transform.position.x + 10)
			x = border_left.transform.position.x + 10;
		
		if(x > border_right.transform.position.x - 10)
			x = border_right.transform.position.x - 10;
		
		// x is kept between border_left + 10 and border_right - 10, for example -290 to 290 with
		// borders at ±300, and while alive y and z are reset to -250 and 0 every frame.
		if(Status != STATUS.die)
			transform.position = new Vector3(x, -250f, 0.0f);
	}
}
