using UnityEngine;

public class gameModeButton : MonoBehaviour {

	public startScreen screen;
	public string gameMode;
	
	void OnMouseDown () {
		// Only the first pick counts until the player goes back to level select.
		if (screen.isPlayerSetGameMode == false) {
			PlayerPrefs.SetString("game mode", gameMode);
			screen.AnimateToTutorial();
		}
	}
}
