/*
 * A tap loads the start screen, level 0, at frame end.
 */
using UnityEngine;

public class menuButton : MonoBehaviour {

	void OnMouseDown () {
		Application.LoadLevel(0);
	}
}
