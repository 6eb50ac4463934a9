/*
 * Clicking this toggles Time.timeScale between 0 and 1; while paused, a click anywhere resumes,
 * and game over disables both.
 */
using UnityEngine;

public class pauseButton : MonoBehaviour {

	private bool justPaused;

	private GameManager gm;
	
	// Use this for initialization
	void Start () {
		justPaused = false;
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if (gm.isGameOver == true)
			return;
		
		// justPaused keeps the click that paused from resuming at once; any frame that fails this
		// test clears it.
		if (Input.GetMouseButtonDown (0) == true && Time.timeScale == 0 && justPaused == false) {
			Time.timeScale = 1;
		} else {
			justPaused = false;	
		}				
	}	
	
	void OnMouseDown () {
		
		if (gm.isGameOver == true)
			return;
		
		Time.timeScale = (Time.timeScale > 0) ? 0 : 1;
		
		justPaused = true;
	
	}

	
}
