/*
 * Drives the title screen: AnimateToTutorial slides the tap hints in and the mode buttons out, and
 * when that tween ends PlayerReady lets Update wait for a tap. That tap runs AnimateStart, whose
 * squash chains to ShiftAway, whose slide chains to LoadLevel, which picks the scene from the
 * stored game mode. AnimateBackToLevelSelect moves hints and buttons the other way.
 */
using UnityEngine;

public class startScreen : MonoBehaviour {

	public GameObject train;
	public GameObject squeeze;
	public GameObject left;
	public GameObject right;
	public GameObject leftTap;
	public GameObject rightTap;
	
	public GameObject normalBtn;
	public GameObject InsaneBtn;
	public GameObject levelSelectBtn;
	
	private bool isAnimating;
	public bool isPlayerSetGameMode;
	
	public bool isPlayerReady;
	
	// Use this for initialization
	void Start () {
		isAnimating = false;
		
		isPlayerReady = false;
		
		isPlayerSetGameMode = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Once the tutorial is in, a tap anywhere starts the game, and only once.
		if (isPlayerReady == true && isAnimating == false && Input.GetMouseButtonDown(0) == true) {
			AnimateStart();
		}
	}
	
	public void AnimateStart () {
		
		// Set first so further taps seen by Update don't restart the chain.
		isAnimating = true;
		
		LTDescr r = LeanTween.scale(train, new Vector3(0.5f, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
		LeanTween.scale(squeeze, new Vector3(0.5f, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
		LeanTween.scale(left, new Vector3(0.5f, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
		// The negative x keeps right mirrored while it is squashed to half width.
		LeanTween.scale(right, new Vector3(-0.5f, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
		LeanTween.scale(leftTap, new Vector3(0.5f, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
		LeanTween.scale(rightTap, new Vector3(0.5f, 1, 1), 0.4f).setEase(LeanTweenType.easeOutBack);
		
		LeanTween.scaleY(levelSelectBtn, 0.75f, 0.4f).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveY(levelSelectBtn, -1.2f, 0.4f).setEase(LeanTweenType.easeOutBack);
		
		// Only the train tween carries the callback; the others share its 0.4 second duration, so
		// all finish together.
		r.setOnComplete(ShiftAway);
	}
	
	public void AnimateToTutorial () {
		isPlayerSetGameMode = true;

		LTDescr r = LeanTween.moveX(left, -1.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(right, 1.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(leftTap, -1.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(rightTap, 1.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);

		LeanTween.moveY(levelSelectBtn, -1.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(normalBtn, -6f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(InsaneBtn, 6f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		
		// isPlayerReady is set only after the 0.5 second slide, so the tap that chose a mode
		// cannot also start the game in Update.
		r.setOnComplete(PlayerReady);
	}

	public void AnimateBackToLevelSelect () {
		// Sends the hints off toward the opposite side, left to +6.5 and right to -6.5, and
		// returns the mode buttons to x 0, with no completion callback.
		LTDescr r = LeanTween.moveX(left, 6.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(right, -6.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(leftTap, 6.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(rightTap, -6.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		
		LeanTween.moveY(levelSelectBtn, -6.5f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(normalBtn, 0, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(InsaneBtn, 0, 0.5f).setEase(LeanTweenType.easeInOutCubic);
	}
	
	void PlayerReady () {
		
		isPlayerReady = true;
		
	}
	
	void ShiftAway () {
		LTDescr r = LeanTween.moveX(train, -6f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.moveX(squeeze, 6f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.moveX(left, -6f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.moveX(right, 6f, 0.4f).setEase(LeanTweenType.easeOutCubic);

		LeanTween.moveY(levelSelectBtn, -6f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		
		r.setOnComplete(LoadLevel);
	}

	void LoadLevel () {
		// A stored mode of "normal" loads scene index 2; any other value, or none, loads index 1.
		if (PlayerPrefs.GetString("game mode") == "normal") {
			Application.LoadLevel(2);	
		} else {
			Application.LoadLevel(1);
		}
	}

}
