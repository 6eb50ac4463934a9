/*
 * Shows a pause overlay whenever Time.timeScale is 0 and hides it otherwise, polling each frame
 * since Update still runs at time scale 0. isPaused holds the last state, so FadeIn and FadeOut
 * run only on a change; both switch colors and scales in one step rather than animating.
 */
using UnityEngine;

public class pauseScreen : MonoBehaviour {

	private bool isPaused;

	public GameObject label;
	public GameObject menu;
	public GameObject restart;
	
	// Use this for initialization
	void Start () {
		isPaused = false;
		
		gameObject.renderer.material.color = new Color(1, 1, 1, 0);
		menu.renderer.material.color = new Color(1, 1, 1, 0);
		restart.renderer.material.color = new Color(1, 1, 1, 0);
		label.renderer.material.color = new Color(1, 1, 1, 0);
		
		// Hidden buttons are scaled to zero as well as made transparent.
		restart.transform.localScale = new Vector2(0, 0);
		menu.transform.localScale = new Vector2(0, 0);
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0) {
			if (isPaused == false) {
				FadeIn();
			}
			
			isPaused = true;
		} else {
			if (isPaused == true) {
				FadeOut();
			}
			
			isPaused = false;
		}
	}
	
	void FadeIn () {
		// The backdrop gets 0.8 alpha, while the label and buttons become fully opaque.
		gameObject.renderer.material.color = new Color(1, 1, 1, 0.8f);
		
		restart.transform.localScale = new Vector2(1, 1);
		menu.transform.localScale = new Vector2(1, 1);
		
		label.renderer.material.color = new Color(1, 1, 1, 1);
		menu.renderer.material.color = new Color(1, 1, 1, 1);
		restart.renderer.material.color = new Color(1, 1, 1, 1);
		
	}
	
	void FadeOut () {
		restart.transform.localScale = new Vector2(0, 0);
		menu.transform.localScale = new Vector2(0, 0);
		
		label.renderer.material.color = new Color(1, 1, 1, 0);
		gameObject.renderer.material.color = new Color(1, 1, 1, 0);
		menu.renderer.material.color = new Color(1, 1, 1, 0);
		restart.renderer.material.color = new Color(1, 1, 1, 0);						
	}
	
}
