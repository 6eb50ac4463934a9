/*
 * Acts as the game-over panel: once the GameManager reports game over, Update scales it in once
 * and dims a backdrop. When the tween ends, ScoreAppear shows the rank, the score and the stored
 * best for the current game mode, saves a new best and requests an interstitial ad, and only after
 * that does a click reload the scene.
 */
using UnityEngine;

public class LoseScreen : MonoBehaviour {

	public GameManager gm;

	bool isAlreadyScaling;
	public GUIText[] allText;

	
	public string[] squeezeSkillNames;
	public int[] pointsForSkills;
	
	bool isScoreShown; 
	
	public GameObject blackScreen;
	float alpha;
	
	// Use this for initialization
	void Start () {

		transform.position = new Vector2 (0, 0);
		
		isAlreadyScaling = false;
		
		for (int i = 0; i < allText.Length; i++) {
			allText[i].color = new Color(1, 1, 1, 0);
		}
		
		alpha = 0f;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (gm.isGameOver == true && isAlreadyScaling == false) {
			
			LTDescr r = LeanTween.scale(gameObject, new Vector2(1f, 1f), 0.4f);
			
			r.setOnComplete(ScoreAppear);
			r.setEase(LeanTweenType.easeOutBack);
			
			blackScreen.renderer.material.color = new Color(1, 1, 1, 0.8f);
			
			isAlreadyScaling = true;

		}		
	}
	
	void OnMouseDown() {
		
		if (isScoreShown == true) {
			Application.LoadLevel(Application.loadedLevel);
		}
		
	}
	
	void ScoreAppear () {
	
		for (int i = 0; i < allText.Length; i++) {
			allText[i].color = new Color(1, 1, 1, 1);
		}		

		isScoreShown = true;
		
		int rank = 0;
		
		// Rank counts the thresholds the score reaches before the first one it misses, so
		// thresholds {10, 50} and a score of 30 give rank 1; squeezeSkillNames therefore needs one
		// more entry than pointsForSkills.
		for (int i = 0; i < pointsForSkills.Length; i++) {
			if (gm.currentScore < pointsForSkills[i]) {
				break;
			}
			rank = i + 1;
		}
		
		allText[0].text = squeezeSkillNames[rank];
		allText[1].text = gm.currentScore.ToString();
		
		string keyName = PlayerPrefs.GetString("game mode") + "High Score";
		
		allText[2].text = PlayerPrefs.GetInt(keyName).ToString();
		
		int highScore = PlayerPrefs.GetInt(keyName);
		
		if (highScore < gm.currentScore) {
			PlayerPrefs.SetInt(keyName, gm.currentScore);
			string rankKeyName = PlayerPrefs.GetString("game mode") + "rank";
			PlayerPrefs.SetString(rankKeyName, squeezeSkillNames[rank]);
		}
		
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<AdInterstitial> ().CallInterstitialAd();
	}
}
