using UnityEngine;

public class Enemy : MonoBehaviour {

	public float speed;
	
	private GameManager gm;
	private GameObject player;
	private bool hasReachedPlayer;
	
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		player = GameObject.FindGameObjectWithTag("Player");
		hasReachedPlayer = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (gm.isGameOver == true)
			return;
		
		transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
		
		// The first frame at the player's y decides once between a crash and a squeeze; less than
		// half a lane from the player is the player's lane.
		if (hasReachedPlayer == false && transform.position.y <= player.transform.position.y) {
			hasReachedPlayer = true;
			
			if (Mathf.Abs(transform.position.x - player.transform.position.x) < 1) {
				player.GetComponent<PlayerSoundScript>().PlayCollisionSound();
				gm.isGameOver = true;
			} else {
				player.GetComponent<PlayerSoundScript>().PlaySuccessSound();
				gm.currentScore++;
			}
		}
		
		// Below the screen the obstacle is gone for good.
		if (transform.position.y < -6) {
			Destroy(gameObject);
		}
	}
}
