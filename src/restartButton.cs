/*
 * A tap rebuilds the current level anew at frame end.
 */
using UnityEngine;

public class restartButton : MonoBehaviour {

	void OnMouseDown () {
		Application.LoadLevel(Application.loadedLevel);
	}
}
