/*
 * Generates obstacle rows for three lanes, each a Vector3 whose x, y and z are the left, center
 * and right lanes, coded BLOCKED, UNOCCUPIED or PLAYER_LOCATION, the last marking the open path. A
 * repeating Spawn derives each row from the previous one, logs it and places an enemy in every
 * blocked lane until the game ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnManager : MonoBehaviour {

	private const int BLOCKED = 0;
	private const int UNOCCUPIED = 1;
	private const int PLAYER_LOCATION = 2;
	
	public List<GameObject> enemy;
	
	public float distFromCenter;
	
	public float spawnRate;	
	Vector3 pos = new Vector3(0, 5, 0);
	
	Vector3 previousSpawnLocation;

	public List <Vector3> vectorOfPrevLocations = new List<Vector3>();
	
	private GameManager gm;
	
	// Use this for initialization
	void Start () {
		// The first call comes after one second, so InitializeSpawn below seeds
		// previousSpawnLocation before any Spawn reads it.
		InvokeRepeating("Spawn", 1, spawnRate);
		
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();		
		
		InitializeSpawn();
	}
	
	void InitializeSpawn () {
		int playerLocation = Random.Range (0, 3);
		previousSpawnLocation[playerLocation] = PLAYER_LOCATION;
		
		for (int i = 0; i < 3; i++) {
			if (i != playerLocation) {
				// Integer Random.Range excludes its upper bound, so each other lane gets 0 or 1,
				// that is BLOCKED or UNOCCUPIED.
				previousSpawnLocation[i] = Random.Range(0, 2);
			}
		}
		
		vectorOfPrevLocations.Add (previousSpawnLocation);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (gm.isGameOver == true) {
			CancelInvoke();
		}
	
	}
	
	bool Last5IsCenter () {
		int countPrevSpots = vectorOfPrevLocations.Count;
		
		// Checks the center lane of the five newest rows once at least eight rows are recorded;
		// with 8 rows, i runs from 7 down to 3.
		if (countPrevSpots < 8) {
			return false;
		}
		
		for (int i = countPrevSpots-1; i > countPrevSpots-6; i--) {
			if (vectorOfPrevLocations[i][1] == BLOCKED) {
				return false;
			}
		
		}
		
		return true;
	}
	
	/// <summary>
	/// Moves the path to an outer lane that was not blocked in the previous row, choosing at random
	/// if both were unoccupied, and falls back to GetNextSpawnLocationAll if both were blocked.
	/// </summary>
	Vector3 MoveAwayFromCenter () {
		if (previousSpawnLocation[0] == BLOCKED && previousSpawnLocation[2] == BLOCKED) {
			return GetNextSpawnLocationAll();
		} else if (previousSpawnLocation[0] == UNOCCUPIED && previousSpawnLocation[2] == UNOCCUPIED) {
			
			if (Random.value >= 0.5f) {
				return new Vector3(PLAYER_LOCATION, BLOCKED, BLOCKED);		
			} else {
				return new Vector3(BLOCKED, BLOCKED, PLAYER_LOCATION);			
			}
		
		} else {
			if (previousSpawnLocation[0] == BLOCKED) {
				return new Vector3(BLOCKED, BLOCKED, PLAYER_LOCATION);
			} else {
				return new Vector3(PLAYER_LOCATION, BLOCKED, BLOCKED);
			}
		}		
	}
	
	
	Vector3 GetNextSpawnLocationAll () {
		
		bool BigChange = (Random.value >= 0.4f);			
		Vector3 returnVector = new Vector3 ();
		
		int playerLocation = GetPlayerCurrentLocation();
		
		if (BigChange == false) {

			returnVector[playerLocation] = PLAYER_LOCATION;
			
			for (int i = 0; i < 3; i++) {
				if (i != playerLocation) {
					returnVector[i] = (Random.value >= 0.4f) ? BLOCKED : UNOCCUPIED;
				}
			}
			return returnVector;			
		}
		
		int direction = 0;
		
		if (playerLocation == 1) {
			// From the center the path moves to an outer lane, and from an outer lane it moves to
			// the center. The third lane stays 0, which is BLOCKED.
			direction = (Random.value >= 0.5f) ? 0 : 2;
		} else {
			direction = 1;
		}

		
		// A big change moves the path to a neighboring lane and leaves its old lane open; from
		// lane 0 the row becomes (UNOCCUPIED, PLAYER_LOCATION, BLOCKED).
		returnVector[direction] = PLAYER_LOCATION;		
		returnVector[playerLocation] = UNOCCUPIED;
		
		return returnVector;
	}
	
	Vector3 GetNextSpawnLocation () {
		if (Last5IsCenter () == true) {
			return MoveAwayFromCenter();
		}
		return GetNextSpawnLocationAll();
	}
	
	int GetPlayerCurrentLocation () {
		for (int i = 0; i < 3; i++) {
			if (previousSpawnLocation[i] == PLAYER_LOCATION) {
				return i;
			}
		}
		
		return 0;
	}
	
	void Spawn () {
		Vector3 nextSpawn = GetNextSpawnLocation();
		previousSpawnLocation = nextSpawn;
		vectorOfPrevLocations.Add (nextSpawn);
		
		for (int i = 0; i < 3; i++) {
			if (nextSpawn[i] == BLOCKED) {
				
				switch (i) {
				case 0:
					pos.x = -distFromCenter;
					break;
				case 1:
					pos.x = 0;
					break;
				case 2:
					pos.x = distFromCenter;
					break;
				default:
					break;
				}
				
				// Random.Range(0,4) picks an index from 0 to 3, so enemy needs at least four
				// prefabs.
				GameObject newEnemy = enemy[Random.Range(0,4)];								
				Instantiate(newEnemy, pos, Quaternion.identity);
			}
		}		
	}
	
}
