// The host: does the engine player's part. It builds the game's two scenes in code, as their scene
// files would, and runs their behaviours frame by frame, 60 a second on a 960 x 600 screen, with
// the player's input read as commands from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the game without the engine: each command drives zero or more frames, and each frame calls
/// the loaded scene's behaviours in the engine's order. All its state is static, so one scene runs
/// at a time.
/// </summary>
public static class Host {
	public static string scene;
	/// <summary>
	/// Behaviours that have had Awake and Start; Load clears it, so a new scene's objects get them
	/// in their first frame.
	/// </summary>
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	/// <summary>
	/// Reads commands until input ends or a behaviour calls Application.Quit.
	/// </summary>
	public static void Main () {
		Load("Menu");
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>
	/// Runs one command: wait S, key a|d, tap X Y [X Y ...], pref NAME VALUE or show.
	/// </summary>
	public static void Command (string line) {
		// A blank line has no words and is ignored.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0]) {
			case "wait":
				// Seconds become whole frames: "wait 0.5" is 30 and "wait 0.02" is 1.2, rounded to
				// 1. A quit request stops the loop early.
				for (int frame = (int)Math.Round(float.Parse(words[1]) * 60); frame > 0 && !Application.quitRequested; frame--)
					Frame();
				break;
			case "key":
				Input.keyDown = words[1];
				Frame();
				break;
			case "tap":
				// Touches count from the bottom left of the screen, the GUI's click from the top left.
				float[] pixels = words.Skip(1).Select(float.Parse).ToArray();
				// Numbers pair up as x, y, with an odd last one dropped; y is flipped, so "tap 700
				// 100" touches at (700, 500).
				Input.touches = new Touch[pixels.Length / 2];
				for (int i = 0; i < Input.touches.Length; i++)
					Input.touches[i] = new Touch { phase = TouchPhase.Began, position = new Vector2(pixels[2 * i], Screen.height - pixels[2 * i + 1]) };
				// Only the first pair becomes the GUI click.
				GUI.click = new Vector2(pixels[0], pixels[1]);
				Frame();
				break;
			case "pref":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	static void Frame () {
		// Every frame advances exactly 1/60 s, whatever the real time.
		Time.deltaTime = 1f / 60;
		// Social reports print and answer only on this thread, so it is set before any behaviour
		// runs.
		Social.mainThread = System.Threading.Thread.CurrentThread;
		// Reset per frame, so a matrix or colour set in one OnGUI doesn't carry over, and show
		// lists only this frame's texts.
		GUI.matrix = Matrix4x4.identity;
		GUI.color = new Color(1, 1, 1, 1);
		GUI.texts.Clear();
		// Walked parents before children, in component order, and copied to a list, so objects
		// made during the calls join only in the next frame.
		List<MonoBehaviour> behaviours = All(Transform.roots).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
		// HashSet.Add is true only the first time, so fresh holds the behaviours new this frame;
		// all of them get Awake before any gets Start, and then every behaviour gets Update and
		// OnGUI.
		List<MonoBehaviour> fresh = behaviours.Where(started.Add).ToList();
		Call(fresh, "Awake");
		Call(fresh, "Start");
		Call(behaviours, "Update");
		Call(behaviours, "OnGUI");
		// Input lasts one frame; a click that no button took is dropped too.
		Input.keyDown = null;
		Input.touches = new Touch[0];
		GUI.click = null;
		// A LoadLevel takes effect only after the whole frame has run on the old scene.
		if (Application.levelRequested != null)
			Load(Application.levelRequested);
	}

	/// <summary>
	/// Finds the method by name, public or not, and calls it without arguments; behaviours without
	/// it are skipped.
	/// </summary>
	static void Call (List<MonoBehaviour> behaviours, string method) {
		foreach (MonoBehaviour behaviour in behaviours) {
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(behaviour, null);
		}
	}

	static IEnumerable<Transform> All (List<Transform> transforms) {
		foreach (Transform transform in transforms) {
			yield return transform;
			foreach (Transform child in All(transform.children))
				yield return child;
		}
	}

	/// <summary>
	/// First match of a depth-first walk; no match throws. Of the three "Coin" objects, the one at
	/// y -5 is returned.
	/// </summary>
	public static GameObject Find (string name) {
		return All(Transform.roots).First(t => t.gameObject.name == name).gameObject;
	}

	static void Show () {
		Console.WriteLine("Scene: " + scene);
		foreach (string text in GUI.texts)
			Console.WriteLine("Text: " + text);
		if (scene != "Testscene")
			return;
		Manager manager = Find("Manager").GetComponent<Manager>();
		BallBehaviour ball = Find("Ball").GetComponent<BallBehaviour>();
		// Angle from the up vector: up (0, 1) gives 0 degrees, up (-1, 0) gives 90.
		Vector3 up = ball.transform.up;
		Console.WriteLine("Turns {0}, gameState {1}, ball ({2:0.00}, {3:0.00}) angle {4:0;-0;0}, fall speed {5:0.00}, blocks {6}, best {7}, music {8:0.00}, tiny lines {9}",
			manager.coinCount, manager.gameState, ball.transform.position.x, ball.transform.position.y, Math.Atan2(-up.x, up.y) * 180 / Math.PI, ball.FallSpeed,
			Find("TerrainGen").transform.children.Sum(line => line.children.Count), PlayerPrefs.GetInt("HighScoreLvl1"),
			Find("Music").GetComponent<AudioSource>().volume, Find("Tiny Lines").GetComponent<ParticleSystem>().isPlaying ? "on" : "off");
	}

	/// <summary>
	/// Starts the scene of that name afresh, as its scene file would.
	/// </summary>
	public static void Load (string name) {
		// Drops what the last scene left: pending level and quit requests, the object tree and the
		// started set.
		scene = name;
		Application.levelRequested = null;
		Application.quitRequested = false;
		Transform.roots = new List<Transform>();
		started.Clear();
		GUI.texts.Clear();
		Screen.width = 960;
		Screen.height = 600;
		if (name == "Menu") {
			MainMenuScript menu = new GameObject("Main Menu").AddComponent<MainMenuScript>();
			menu.hbskin = new GUISkin();
			menu.versionBox = new Rect(1460, 960, 440, 100);
			return;
		}
		// Transforms keep their own world positions, so parents only group objects for Find,
		// Destroy and the walk order. Manager is the first root, so its behaviours run first each
		// frame; AlphaLayer and Background, the later roots, run last.
		GameObject manager = Make("Manager", null);
		GameObject ball = Make("Ball", manager);
		ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		ball.AddComponent<SpriteRenderer>();
		BallBehaviour ballBehaviour = ball.AddComponent<BallBehaviour>();
		Make("SpawnPoint", manager);
		GameObject camera = Make("Main Camera", manager);
		camera.transform.position = new Vector3(0, 0, -6);
		CameraScript cameraScript = camera.AddComponent<CameraScript>();
		cameraScript.manager = manager;
		cameraScript.Ball = ball.transform;
		GameObject music = Make("Music", camera);
		music.AddComponent<AudioSource>();
		music.AddComponent<BackgroundMusic>().manager = manager;
		GameObject coinGroup = Make("CoinGroup", manager);
		for (int i = 1; i <= 3; i++) {
			GameObject coin = Make("Coin", coinGroup);
			coin.transform.position = new Vector3(0, -5 * i, 0);
			coin.AddComponent<SpriteRenderer>();
			coin.AddComponent<CoinBehaviour>();
		}
		GameObject terrainGen = Make("TerrainGen", manager);
		terrainGen.AddComponent<TerrainGenerator>().ball = ball.transform;
		Make("Tiny Lines", manager).AddComponent<ParticleSystem>();
		GameObject gui = Make("GUI", manager);
		GUIController guiController = gui.AddComponent<GUIController>();
		guiController.ball = ball.transform;
		guiController.hbskin = new GUISkin();
		guiController.buttonClick = gui.AddComponent<AudioSource>();
		// tapGradient fades alpha from 1 to 0, scoreGradient from 0 to 1.
		guiController.tapGradient = Fade(1, 0);
		guiController.scoreGradient = Fade(0, 1);
		guiController.shadowTextureB = guiController.shadowTextureR = guiController.shadowTextureC = new Texture2D(1, 1);
		GameObject alpha = Make("AlphaLayer", null);
		alpha.AddComponent<SpriteRenderer>();
		alpha.AddComponent<AlphaLayerBehaviour>().ball = ball.transform;
		GameObject background = Make("Background", null);
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<BackgroundBehaviour>().ball = ball.transform;
		Manager managerScript = manager.AddComponent<Manager>();
		managerScript.alpha = alpha;
		managerScript.GUIController = gui;
		ballBehaviour.LevelManager = manager;
		ballBehaviour.TerrainGen = terrainGen;
		ballBehaviour.explosion = Make("Explosion", ball).AddComponent<ParticleSystem>();
		ballBehaviour.trail = Make("Trail", ball).AddComponent<ParticleSystem>();
		ballBehaviour.crescent = Make("Crescent", ball).AddComponent<ParticleSystem>();
		ballBehaviour.ballEmitter = Make("Ball Emitter", ball).AddComponent<ParticleSystem>();
		ballBehaviour.camera = camera.transform;
		ballBehaviour.RotationSpeed = 900;
		ballBehaviour.StartSpeed = 2;
		ballBehaviour.SpeedUp = 0.1f;
		ballBehaviour.waitTime = 2;
		ballBehaviour.explosionTime = 1;
	}

	/// <summary>
	/// The GameObject constructor makes a root; setting a parent moves it into that parent's
	/// children.
	/// </summary>
	static GameObject Make (string name, GameObject parent) {
		GameObject gameObject = new GameObject(name);
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	/// <summary>
	/// Two white keys at times 0 and 1; Fade(1, 0) at time 0.5 has alpha 0.5.
	/// </summary>
	static Gradient Fade (float from, float to) {
		Gradient gradient = new Gradient();
		gradient.colorKeys = new GradientColorKey[] { new GradientColorKey(new Color(1, 1, 1, from), 0), new GradientColorKey(new Color(1, 1, 1, to), 1) };
		return gradient;
	}
}
