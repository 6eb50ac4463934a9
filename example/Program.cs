// The start. It does the host's part that the engine and its scenes would: builds levels 0 (start
// screen), 1 (insane) and 2 (normal) from the game's classes with blank sprites, and plays frames
// on commands typed one a line: tap X Y, tap NAME, wait SECONDS, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each command runs frames only through Engine.Tap or Engine.Frame, so game time passes only on
/// tap and wait; show and unknown commands leave the level untouched.
/// </summary>
public static class Program {

	/// <summary>
	/// ReadLine returns null at end of input, which ends the loop, so piped command files work as
	/// well as typing.
	/// </summary>
	public static void Main () {
		Load(0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	public static void Load (int level) {
		// Engine.Load calls buildLevel, and Engine.Frame calls Engine.Load again when menu or
		// restart asks for a level, so the hook must be in place before the first load and stay
		// set.
		Engine.buildLevel = Build;
		Engine.Load(level);
	}

	public static void Run (string command) {
		// Dropping empty entries lets repeated spaces pass, so "tap  1   2" still gives the three
		// words tap, 1 and 2.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		// The three-word form is tried first, so "tap 1 2" is a point. A two-word tap is a name,
		// and a tap on a name only hits if that object's scale box is not zero at that frame,
		// because the box is position ± |scale| / 2.
		if (words.Length == 3 && words[0] == "tap" && Number(words[1], out x) && Number(words[2], out y)) {
			Engine.Tap(x, y);
		} else if (words.Length == 2 && words[0] == "tap" && GameObject.Find(words[1]) != null) {
			Vector3 p = GameObject.Find(words[1]).transform.position;
			Engine.Tap(p.x, p.y);
		} else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x)) {
			// One second is 60 frames, rounded: "wait 0.5" runs 30 frames and "wait 0.98" runs 59.
			// These are real frames, so with timeScale 0 they still run but no scaled time passes.
			for (int i = 0; i < Math.Round(x * 60); i++) {
				Engine.Frame();
			}
		} else if (words.Length == 1 && words[0] == "show") {
			Show();
		} else {
			// A tap on a name that no object has also lands here.
			Console.WriteLine("commands: tap X Y | tap NAME | wait SECONDS | show");
		}
	}

	/// <summary>
	/// The invariant culture reads "0.5" the same in every locale; Float also allows a sign and an
	/// exponent.
	/// </summary>
	static bool Number (string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Show () {
		GameObject manager = GameObject.Find("GameManager");
		GameManager gm = manager == null ? null : manager.GetComponent<GameManager>();
		// Level 0 has no GameManager, so its line carries no score.
		string state = gm == null ? "" : ", score " + gm.currentScore + (gm.isGameOver ? ", game over" : "");
		// The time is Engine.frames / 60, and Engine.Load never resets frames, so it counts every
		// frame since the start, across loads, and ignores timeScale.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "level {0}, time {1:0.00} s, timeScale {2}{3}", Application.loadedLevel, Engine.frames / 60f, Time.timeScale, state));
		// Prefabs are kept out of Engine.objects, so only live objects and obstacle clones are
		// listed.
		foreach (GameObject o in Engine.objects) {
			GUIText text = o.GetComponent<GUIText>();
			Vector3 p = o.transform.position, s = o.transform.localScale;
			// A text's alpha is its own color's; any other object shows its material's alpha.
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.##}, {2:0.##}) scale ({3:0.##}, {4:0.##}) alpha {5:0.##}{6}", o.name, p.x, p.y, s.x, s.y,
				text != null ? text.color.a : o.renderer.material.color.a, text != null ? " \"" + text.text + "\"" : ""));
		}
	}

	/// <summary>
	/// Engine.Load calls this after dropping every object. Level 0 is the start screen; any other
	/// level builds a game, insane only for level 1.
	/// </summary>
	static void Build (int level) {
		if (level == 0) {
			// Scale 0 gives a box with no size, so a tap never reaches the startScreen object
			// itself.
			startScreen screen = Make("startScreen", 0, 0, 0, 0).AddComponent<startScreen>();
			screen.train = Make("train", 0, 3.5f, 1, 1);
			screen.squeeze = Make("squeeze", 0, 2.5f, 1, 1);
			// Off screen where AnimateBackToLevelSelect puts them; the right ones are mirrored.
			screen.left = Hint("left", 6.5f, 0, 1, true, false);
			// The negative width mirrors the sprite; the tap box uses |scale|, so it is still one
			// unit wide.
			screen.right = Hint("right", -6.5f, 0, -1, false, false);
			screen.leftTap = Hint("leftTap", 6.5f, -3, 1, false, true);
			screen.rightTap = Hint("rightTap", -6.5f, -3, -1, false, false);
			// The buttons' boxes are 3 wide and 1 tall, at y 0 to 1 and y -1.5 to -0.5, so a tap
			// at one button's position hits only that button.
			screen.normalBtn = ModeButton("normalBtn", 0.5f, screen, "normal");
			screen.InsaneBtn = ModeButton("InsaneBtn", -1, screen, "insane");
			// It starts at y -6.5, below the world's -5..5 on screen, but "tap levelSelectBtn" can
			// still reach it by name.
			screen.levelSelectBtn = Make("levelSelectBtn", 0, -6.5f, 2, 1);
			screen.levelSelectBtn.AddComponent<levelSelectButton>().screen = screen;
			return;
		}
		bool insane = level == 1;
		GameObject manager = Make("GameManager", 0, 0, 0, 0);
		// Enemy.Start and Show look the manager up by its name, "GameManager", not by this tag.
		manager.tag = "GameController";
		GameManager gm = manager.AddComponent<GameManager>();
		manager.AddComponent<AdInterstitial>();

		GameObject player = Make("Player", 0, -3, 1, 1);
		// Enemy.Start finds the player by this tag. The player's y of -3 is the line at which each
		// obstacle decides between a crash and a squeeze.
		player.tag = "Player";
		PlayerControls controls = player.AddComponent<PlayerControls>();
		// A gap of 2 and the spawner's distFromCenter of 2 both put lanes at x -2, 0 and 2. Enemy
		// counts a crash within 1 of the player, which is half a lane.
		controls.movementGap = 2;
		controls.playerSpeed = 2;
		controls.leeway = 0.1f;
		// The middle lane, as the scene sets it.
		controls.toPos = 1;
		controls.anim = player.AddComponent<Animator>();
		PlayerSoundScript sounds = player.AddComponent<PlayerSoundScript>();
		// AudioSource.Play logs "sound: " plus the object's name, so these names are what the
		// tests count.
		sounds.fallDownEffect = Make("fallDownEffect", 0, 0, 0, 0).AddComponent<AudioSource>();
		sounds.moveEffect = Make("moveEffect", 0, 0, 0, 0).AddComponent<AudioSource>();
		sounds.squeezeSuccessEffect = Make("squeezeSuccessEffect", 0, 0, 0, 0).AddComponent<AudioSource>();

		SpawnManager spawner = Make("SpawnManager", 0, 0, 0, 0).AddComponent<SpawnManager>();
		spawner.distFromCenter = 2;
		spawner.spawnRate = insane ? 0.7f : 1;
		spawner.enemy = new List<GameObject>();
		for (int i = 0; i < 4; i++) {
			// Engine.Prefab keeps each obstacle out of the level, so it never updates or takes
			// taps. Instantiate copies its components, so every clone keeps this speed and its 1.5
			// width.
			GameObject obstacle = Engine.Prefab("obstacle" + i);
			obstacle.transform.localScale = new Vector3(1.5f, 1, 1);
			// Insane obstacles fall 6 units a second, normal ones 4.
			obstacle.AddComponent<Enemy>().speed = insane ? 6 : 4;
			spawner.enemy.Add(obstacle);
		}

		Make("pauseButton", 0, 4.4f, 0.8f, 0.8f).AddComponent<pauseButton>();
		// The box is 6 wide and 10 tall around the origin, covering the whole screen height.
		pauseScreen pause = Make("pauseScreen", 0, 0, 6, 10).AddComponent<pauseScreen>();
		pause.label = Make("label", 0, 2, 3, 1);
		pause.menu = Make("menu", -1, 0, 1, 1);
		pause.menu.AddComponent<menuButton>();
		pause.restart = Make("restart", 1, 0, 1, 1);
		pause.restart.AddComponent<restartButton>();

		// The lose screen starts at scale 0, so it cannot be tapped until its scale has grown.
		LoseScreen lose = Make("LoseScreen", 0, 0, 0, 0).AddComponent<LoseScreen>();
		lose.gm = gm;
		lose.blackScreen = Make("blackScreen", 0, 0, 6, 10);
		// White at alpha 0, so the black screen starts invisible.
		lose.blackScreen.renderer.material.color = new Color(1, 1, 1, 0);
		// The order is rank, score, best, from the top down.
		lose.allText = new GUIText[] { Text("rank", 2), Text("score", 1), Text("best", -1) };
		lose.squeezeSkillNames = new string[] { "Rookie", "Squeezer", "Pro", "Master" };
		// There are three thresholds for four names: 4 gives Rookie, 5 to 14 give Squeezer, 15 to
		// 29 give Pro, and 30 or more give Master.
		lose.pointsForSkills = new int[] { 5, 15, 30 };
	}

	/// <summary>
	/// The GameObject constructor adds the object to the current level. Width and height are also
	/// the tap box, so a size of 0 can never be hit.
	/// </summary>
	static GameObject Make (string name, float x, float y, float width, float height) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		o.transform.localScale = new Vector3(width, height, 1);
		return o;
	}

	/// <summary>
	/// Hints are one unit tall; the sign of the width sets the mirroring.
	/// </summary>
	static GameObject Hint (string name, float x, float y, float width, bool isLeft, bool isLeftTap) {
		GameObject o = Make(name, x, y, width, 1);
		buttonAnimatePress press = o.AddComponent<buttonAnimatePress>();
		press.isLeft = isLeft;
		press.isLeftTap = isLeftTap;
		return o;
	}

	static GameObject ModeButton (string name, float y, startScreen screen, string gameMode) {
		GameObject o = Make(name, 0, y, 3, 1);
		gameModeButton button = o.AddComponent<gameModeButton>();
		button.screen = screen;
		button.gameMode = gameMode;
		return o;
	}

	// A text outlined by StrokedFonts with four stroke copies.
	static GUIText Text (string name, float y) {
		// The text sits on the named object at scale 0, so it takes no taps. Its strokes are
		// separate objects at the origin.
		StrokedFonts outline = Make(name, 0, y, 0, 0).AddComponent<StrokedFonts>();
		outline.mainText = outline.gameObject.AddComponent<GUIText>();
		outline.stroke1 = Stroke(name + "Stroke1");
		outline.stroke2 = Stroke(name + "Stroke2");
		outline.stroke3 = Stroke(name + "Stroke3");
		outline.stroke4 = Stroke(name + "Stroke4");
		// The main text and each stroke start at size 20.
		outline.mainText.fontSize = 20;
		return outline.mainText;
	}

	static GUIText Stroke (string name) {
		GUIText stroke = Make(name, 0, 0, 0, 0).AddComponent<GUIText>();
		stroke.fontSize = 20;
		return stroke;
	}
}
