using UnityEngine;

public class PlayerControls : MonoBehaviour {

	public Vector3 moveVec;
	
	public float movementGap;
	public float playerSpeed;
	public float leeway;
	private Vector3 toPosition;

	public int currentPos;
	public int toPos;
	public bool shouldMove;

	public Animator anim;
	
	public GameObject normalBtn;
	public GameObject insaneBtn;
	public GameObject leftArrow;
	public GameObject rightArrow;
	
	private GameManager gm;
	private bool hasFallen;
	
	void Start () {
		// The three lane x positions are packed into x, y and z so lanes 0 to 2 can index them.
		// With x at 0 and a gap of 2 this holds (-2, 0, 2).
		toPosition = new Vector3 (transform.position.x - movementGap, transform.position.x, transform.position.x + movementGap);
		currentPos = 1;
		shouldMove = false;

		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		hasFallen = false;
	}
	
	void Update () {

		if (gm.isGameOver == false) {
			CheckInputAndMove();
		} else {
			// hasFallen keeps the fall animation from being re-triggered on every frame after game
			// over.
			if (hasFallen == false) {
				hasFallen = true;
				anim.SetBool("felldown", true);
			}
		}
	}

	void CheckInputAndMove () {
		InputCheck();
		MovementResolution();
	}

	void MovementResolution () {
	
		if (currentPos != toPos) {		
			shouldMove = true;
		}
		
		if (shouldMove == true) {
		
			float targetX = 0;
		
			float toX = 0;
			
			if (currentPos == 0) {
				toX = -movementGap;
			} else if (currentPos == 1) {
				toX = 0;
			} else {
				toX = movementGap;
			}

			if (currentPos > toPos) {
				targetX = toX - movementGap;
			} else {
				targetX = toX + movementGap;
			}

			// Each call starts one tween from the current lane to the next one on the tapped side, so a
			// tap during a move still ends on a lane. Because currentPos is set to toPos below in the
			// same call, this runs once per lane change.
			LeanTween.moveX(gameObject, targetX, 0.2f).setEase(LeanTweenType.easeOutCubic);
			
			if (Mathf.Abs(transform.position.x - toPosition[toPos]) < leeway) {
				currentPos = toPos;
				shouldMove = false;
			}
			
			currentPos = toPos;
			shouldMove = false;			
		}
		
	}
	
	void InputCheck () {
		if (Input.GetMouseButtonDown(0) == true) {
			// A tap right of world x 0 moves right and one left of it moves left; toPos stays
			// within 0 to 2, and a tap at exactly 0 does nothing.
			if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > 0 && toPos < 2) {
				GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSoundScript>().PlayMove(); 
				toPos++;
			} else if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x < 0 && toPos > 0) {
				GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerSoundScript>().PlayMove(); 
				toPos--;
			}
		}
	}
	
	void Movement () {
	
		transform.Translate(moveVec * Input.GetAxis("Horizontal"));
		
		// Clamps x to the range -3 to 3, and y and z are reset to 0 when clamping.
		if (transform.position.x < -3) {
			transform.position = new Vector3(-3, 0, 0);
		}
		
		else if (transform.position.x > 3) {
			transform.position = new Vector3(3, 0, 0);			
		}


	}
	
}
