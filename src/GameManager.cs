/*
 * Shared game-over flag and score, which obstacles set on reaching the player.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public bool isGameOver;
	public int currentScore;
	
}
