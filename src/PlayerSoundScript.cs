/*
 * Holds the three sound effects that other scripts trigger; the fall sound plays once until Reset
 * clears collideOnce, while the move and success sounds play on every call.
 */
using UnityEngine;

public class PlayerSoundScript : MonoBehaviour {

	public AudioSource fallDownEffect;
	public AudioSource moveEffect;
	public AudioSource squeezeSuccessEffect;
	
	private bool collideOnce;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayCollisionSound () {
		if (collideOnce == false) {
			collideOnce = true;
			fallDownEffect.Play ();
		}
	}
	
	public void PlayMove () {
		moveEffect.Play();
	}
	
	public void PlaySuccessSound () {
		squeezeSuccessEffect.Play ();
	}
	
	public void Reset () {
		collideOnce = false;
	}
	
}
