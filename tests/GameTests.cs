/*
 * Drives the game through Program.Load and Program.Run, the same commands the console takes, and
 * checks positions, scales, alphas, texts, PlayerPrefs and the engine's log of sounds, animator
 * values and loads. Engine state, Time.timeScale, Screen.width and Random are static, and
 * PlayerPrefs lives in a file that outlasts each test. Each test therefore starts with Load, which
 * restores timeScale and clears the log, and sets any seed or pref it relies on first. A fixed
 * Random.seed makes the rows of obstacles repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through the example's levels and commands.
public class GameTests {

	static void Load (int level) {
		// A paused test can leave timeScale at 0, and that would freeze the next test.
		Time.timeScale = 1;
		// Clearing the log here means Said counts only this test's lines.
		Engine.log.Clear();
		Program.Load(level);
	}

	static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	static T Get<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	static Transform At (string name) {
		return GameObject.Find(name).transform;
	}

	static float Alpha (string name) {
		return GameObject.Find(name).renderer.material.color.a;
	}

	/// <summary>
	/// Counts only whole lines that match exactly.
	/// </summary>
	static int Said (string line) {
		return Engine.log.Count(l => l == line);
	}

	static List<Vector3> Rows () {
		// The tests read each entry as one row, with one value per lane at x -2, 0 and 2, where 0
		// marks an obstacle in that lane.
		return Get<SpawnManager>("SpawnManager").vectorOfPrevLocations;
	}

	static IEnumerable<GameObject> Obstacles () {
		return Engine.objects.Where(o => o.GetComponent<Enemy>() != null);
	}

	/// <summary>
	/// Skips play by forcing a loss with the given score; the frames that follow run the lose
	/// screen.
	/// </summary>
	static GameManager GameOver (int score) {
		Load(2);
		GameManager gm = Get<GameManager>("GameManager");
		gm.currentScore = score;
		gm.isGameOver = true;
		return gm;
	}

	[Fact]
	public void PickingAModeStoresItAndSlidesTheTutorialIn () {
		Load(0);
		// The second tap comes a frame later and is ignored, because a mode is already set.
		Run("tap normalBtn", "tap InsaneBtn");
		Assert.Equal("normal", PlayerPrefs.GetString("game mode"));
		Assert.False(Get<startScreen>("startScreen").isPlayerReady);
		Run("wait 0.5");
		Assert.True(Get<startScreen>("startScreen").isPlayerReady);
		// After half a second the hints have slid in from ±6.5 to ±1.5.
		Assert.Equal(-1.5f, At("left").position.x);
		Assert.Equal(1.5f, At("right").position.x);
	}

	[Fact]
	public void LevelSelectButtonBringsTheModeButtonsBack () {
		Load(0);
		Run("tap InsaneBtn", "wait 0.5", "tap levelSelectBtn", "wait 0.5");
		Assert.Equal(0f, At("normalBtn").position.x);
		Assert.Equal(0f, At("InsaneBtn").position.x);
		// With no tap in the tutorial, a full second later the title is not squeezed and level 0
		// stays.
		Run("tap normalBtn", "wait 1");
		Assert.Equal("normal", PlayerPrefs.GetString("game mode"));
		Assert.Equal(1f, At("train").localScale.x);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData("normalBtn", 2)]
	[InlineData("InsaneBtn", 1)]
	public void ATapInTheTutorialSqueezesTheTitleThenLoadsTheModesLevel (string button, int level) {
		Load(0);
		// At 0.45 s after the tap the title is half as wide but still on level 0; by 0.85 s the
		// chosen mode's level has loaded.
		Run("tap " + button, "wait 0.5", "tap 1 1", "wait 0.45");
		Assert.Equal(0.5f, At("train").localScale.x);
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.4");
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void HintsPulseBetweenPressedAndUnpressedWithoutEnd () {
		Load(0);
		// The samples start after five seconds and cover two seconds of frames, 120 in all.
		Run("wait 5");
		string[] names = { "left", "right", "leftTap", "rightTap" };
		List<Vector3>[] seen = names.Select(n => new List<Vector3>()).ToArray();
		for (int frame = 0; frame < 120; frame++) {
			Engine.Frame();
			for (int i = 0; i < names.Length; i++) {
				seen[i].Add(At(names[i]).localScale);
			}
		}
		for (int i = 0; i < names.Length; i++) {
			// The right ones are mirrored.
			float mirror = names[i].StartsWith("right") ? -1 : 1;
			// In every frame x equals y up to the mirror sign, to four places, and y moves between
			// 0.85 and 1.
			Assert.All(seen[i], s => Assert.Equal(s.y, s.x * mirror, 4));
			Assert.Equal(0.85f, seen[i].Min(s => s.y), 4);
			Assert.Equal(1f, seen[i].Max(s => s.y), 4);
		}
	}

	[Fact]
	public void TapsMoveThePlayerOneLaneWithinTheThreeLanes () {
		Load(2);
		// A tap right of x 0 moves the player one lane right, from 0 to 2; 0.3 s lets the move
		// finish.
		Run("tap 1 0", "wait 0.3");
		Assert.Equal(2f, At("Player").position.x);
		Assert.Equal(1, Said("sound: moveEffect"));
		// At the right edge, a right tap does nothing, and a tap at x 0 does nothing either;
		// neither plays a sound.
		Run("tap 1 0", "wait 0.3", "tap 0 0", "wait 0.3");
		Assert.Equal(2f, At("Player").position.x);
		Assert.Equal(1, Said("sound: moveEffect"));
		// The player goes 2 to 0 to -2, and the third tap is at the edge, so that is two more
		// sounds.
		Run("tap -1 0", "wait 0.3", "tap -1 0", "wait 0.3", "tap -1 0", "wait 0.3");
		Assert.Equal(-2f, At("Player").position.x);
		Assert.Equal(3, Said("sound: moveEffect"));
		// A tap during a move still ends on a lane.
		Run("tap 1 0", "wait 0.05", "tap 1 0", "wait 0.05", "tap -1 0", "wait 0.3");
		Assert.Equal(0f, At("Player").position.x);
	}

	[Fact]
	public void RowsComeOnTimeAndFollowThePathRules () {
		Random.seed = 3;
		Load(2);
		// 59 frames leave the one entry there at the start; frame 60, at 1 s, adds the first row
		// at spawnRate 1.
		Run("wait 0.98");
		Assert.Single(Rows());
		Run("wait 0.02");
		Vector3 row = Rows()[1];
		float[] blocked = new float[] { -2, 0, 2 }.Where((x, lane) => row[lane] == 0).ToArray();
		Assert.Equal(blocked, Obstacles().Select(o => o.transform.position.x));
		// Obstacles enter at y 5, one in each lane that the row marks 0.
		Assert.All(Obstacles(), o => Assert.Equal(5f, o.transform.position.y));
		Run("wait 0.98");
		// The next row comes exactly one second later.
		Assert.Equal(2, Rows().Count);
		Run("wait 0.02");
		Assert.Equal(3, Rows().Count);

		// With the player out of every lane, the game goes on long enough to see the rules at work.
		At("Player").position = new Vector3(9, -3, 0);
		Run("wait 300");
		List<Vector3> rows = Rows();
		int movedAway = 0;
		for (int k = 0; k < rows.Count; k++) {
			// Each row has exactly one lane marked 2.
			Assert.Single(Enumerable.Range(0, 3), lane => rows[k][lane] == 2);
			// Eight rows, the last five with an open centre, and an outer lane open in the last.
			if (k >= 8 && Enumerable.Range(k - 5, 5).All(j => rows[j][1] != 0) && (rows[k - 1][0] != 0 || rows[k - 1][2] != 0)) {
				movedAway++;
				Assert.Equal(0f, rows[k][1]);
				Assert.Equal(2f, rows[k][0] + rows[k][2]);
			}
		}
		// The rule must have fired at least once, so the loop above checked something.
		Assert.True(movedAway > 0);
	}

	[Fact]
	public void AnObstacleInThePlayersLaneEndsTheGame () {
		Random.seed = 1;
		Load(2);
		Run("wait 20");
		Assert.True(Get<GameManager>("GameManager").isGameOver);
		// Enemy.Update stops on game over, so the crashing obstacle stays below the player and is
		// never dropped at y -6.
		Assert.Contains(Obstacles(), o => o.transform.position.x == 0 && o.transform.position.y <= -3);
		int rows = Rows().Count;
		Run("wait 5");
		// No new row comes after the loss.
		Assert.Equal(rows, Rows().Count);
		Assert.Equal(1, Said("sound: fallDownEffect"));
		Assert.Equal(1, Said("animator Player: felldown = True"));
	}

	[Fact]
	public void AnObstacleBesideThePlayerScoresAPoint () {
		// The first row of this seed leaves the player's middle lane open.
		Random.seed = 2;
		Load(2);
		// The first row spawns at 1 s at y 5 and falls 4 a second, so it reaches the player's y of
		// -3 at 3 s; 3.1 s allows a margin.
		Run("wait 3.1");
		Assert.NotEqual(0f, Rows()[1][1]);
		int beside = Enumerable.Range(0, 3).Count(lane => Rows()[1][lane] == 0);
		Assert.True(beside > 0);
		Assert.Equal(beside, Get<GameManager>("GameManager").currentScore);
		Assert.Equal(beside, Said("sound: squeezeSuccessEffect"));
		Assert.False(Get<GameManager>("GameManager").isGameOver);
	}

	[Fact]
	public void TheLoseScreenShowsRankScoreAndBestAndKeepsTheBestPerMode () {
		PlayerPrefs.SetString("game mode", "normal");
		// The best is kept under the mode's name followed by "High Score".
		PlayerPrefs.SetInt("normalHigh Score", 3);
		GameOver(16);
		// A tap while it scales in does nothing.
		Run("wait 0.2", "tap LoseScreen", "wait 0.3");
		Assert.Equal(1, Said("level loaded: 2"));
		Assert.Equal(1f, At("LoseScreen").localScale.x);
		Assert.Equal(0.8f, Alpha("blackScreen"));
		// A score of 16 is Pro. "best" shows the old 3, even though the stored best becomes 16.
		Assert.Equal(new[] { "Pro", "16", "3" }, new[] { "rank", "score", "best" }.Select(n => Get<GUIText>(n).text));
		Assert.Equal(16, PlayerPrefs.GetInt("normalHigh Score"));
		Assert.Equal("Pro", PlayerPrefs.GetString("normalrank"));
		Assert.Equal(1, Said("ad: interstitial asked for"));
		// Once the screen has scaled in, a tap reloads the level.
		Run("tap LoseScreen");
		Assert.Equal(2, Said("level loaded: 2"));

		// A lower score keeps the stored best and rank.
		GameOver(4);
		Run("wait 0.5");
		Assert.Equal("16", Get<GUIText>("best").text);
		Assert.Equal(16, PlayerPrefs.GetInt("normalHigh Score"));
		Assert.Equal("Pro", PlayerPrefs.GetString("normalrank"));
	}

	[Fact]
	public void TheRankIsTheLastThresholdReachedInOrder () {
		// The thresholds are 5, 15 and 30: 4 is still Rookie, 14 is still Squeezer, and 30 reaches
		// Master.
		var ranks = new (int score, string rank)[] { (0, "Rookie"), (4, "Rookie"), (5, "Squeezer"), (14, "Squeezer"), (15, "Pro"), (30, "Master"), (99, "Master") };
		foreach (var (score, rank) in ranks) {
			GameOver(score);
			Run("wait 0.5");
			Assert.Equal(rank, Get<GUIText>("rank").text);
		}
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsRestartOrLeave () {
		Load(2);
		Run("tap pauseButton", "wait 2");
		Assert.Equal(0f, Time.timeScale);
		// Two seconds of frames pass with scaled time at 0, so no row spawns.
		Assert.Single(Rows());
		Assert.Equal(0.8f, Alpha("pauseScreen"));
		Assert.Equal(1f, Alpha("label"));
		Assert.Equal(1f, At("menu").localScale.x);
		Assert.Equal(1f, At("restart").localScale.x);
		// The tap at y -4 is inside the pause screen's box but far from menu and restart at y 0.
		Run("tap 0 -4");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Alpha("label"));
		Assert.Equal(0f, At("restart").localScale.x);

		// Restart is tapped on the frame after pause; after the reload time runs again.
		Run("tap pauseButton", "tap restart");
		Assert.Equal(2, Said("level loaded: 2"));
		Assert.Equal(1f, Time.timeScale);
		Run("tap pauseButton", "tap menu");
		Assert.Equal(0, Application.loadedLevel);

		GameOver(0);
		// Pausing after a loss leaves time running.
		Run("tap pauseButton");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void StrokesFollowTheTextAndItsFadeAndGrowOnWideScreens () {
		GameOver(16);
		Run("wait 0.1");
		GUIText stroke = Get<GUIText>("rankStroke3");
		// At 0.1 s the stroke is as transparent as its text.
		Assert.Equal(0f, stroke.color.a);
		Run("wait 0.4");
		Assert.Equal("Pro", stroke.text);
		Assert.Equal(Color.black.r, stroke.color.r);
		Assert.Equal(1f, stroke.color.a);
		// At 480 wide the offsets are ±2 and the sizes are 20.
		Assert.Equal(new float[] { 2, 0, -2, 0, 0, -2, 0, 2, 20, 20 }, Outline());

		// Screen.width is static, so it is restored in finally for the tests that follow.
		Screen.width = 600;
		try {
			Load(2);
			Run("wait 0.02");
			// At 600 wide the offsets and sizes double after one frame: ±4 and 40.
			Assert.Equal(new float[] { 4, 0, -4, 0, 0, -4, 0, 4, 40, 40 }, Outline());
		} finally {
			Screen.width = 480;
		}
	}

	// The rank's stroke offsets, then the font sizes of the text and of a stroke.
	static float[] Outline () {
		StrokedFonts outline = Get<StrokedFonts>("rank");
		GUIText[] strokes = { outline.stroke1, outline.stroke2, outline.stroke3, outline.stroke4 };
		// The offsets are the x and y of strokes 1 to 4 in order, then the main text's size and
		// stroke 4's size.
		return strokes.SelectMany(s => new[] { s.pixelOffset.x, s.pixelOffset.y }).Concat(new float[] { outline.mainText.fontSize, outline.stroke4.fontSize }).ToArray();
	}
}
