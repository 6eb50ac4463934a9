/*
 * Pulses a button forever: animatePress scales it to 0.85 and animateUnpress back to 1, each
 * starting the other when its scaleX tween completes.
 */
using UnityEngine;

public class buttonAnimatePress : MonoBehaviour {

	public bool isLeft;
	public bool isLeftTap;
	private float multiplier;
	
	// Use this for initialization
	void Start () {
		if (isLeft == true) {
			multiplier = 1;
			animatePress();
		} else {
			// Buttons that are not isLeft start on the unpress half, out of phase with isLeft
			// ones; only those without isLeftTap get -1 and are mirrored.
			multiplier = isLeftTap ? 1 : -1;
			animateUnpress();			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void animatePress () {
		
		LTDescr r = LeanTween.scaleX(gameObject, 0.85f * multiplier, 0.51f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.scaleY(gameObject, 0.85f, 0.51f).setEase(LeanTweenType.easeInOutCubic);
			
		r.setOnComplete(animateUnpress);
	
	}
	
	void animateUnpress () {
		
		LTDescr r = LeanTween.scaleX(gameObject, 1f * multiplier, 0.5f).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.scaleY(gameObject, 1f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
			
		r.setOnComplete(animatePress);

	}
}
