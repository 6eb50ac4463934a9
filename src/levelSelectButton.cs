using UnityEngine;

public class levelSelectButton : MonoBehaviour {

	public startScreen screen;
	
	void OnMouseDown () {
		// Works once the tutorial is in. Clearing isPlayerReady here, before startScreen.Update,
		// also keeps this tap from starting the game.
		if (screen.isPlayerReady == true) {
			screen.isPlayerReady = false;
			screen.isPlayerSetGameMode = false;
			screen.AnimateBackToLevelSelect();
		}
	}
}
