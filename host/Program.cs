// The start: does Unity's part for the game's scripts. It builds "Game Scene" and "Play Scene" in code,
// as the editor's scenes would hold them, runs the frames, and turns typed lines into taps, keys and
// collisions. After each line it prints what the frame printed and what a player would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	const float step = 0.02f; // seconds a frame
	// Each button: the object it sits on, and the script method its tap calls.
	static readonly List<(GameObject where, MonoBehaviour target, string method, int arg)> buttons = new ();
	static readonly Dictionary<GameObject, GameObject> inPanel = new (); // object -> the panel holding it
	static readonly Dictionary<GameObject, bool> seen = new (); // what a player sees; true: with its heading
	static GameObject fallCamera;
	static Collider carbody;

	public static void Main () {
		Console.Write (Start ());
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null)
			Console.Write (Run (line));
	}

	public static string Start () {
		Application.quit = false;
		SceneManager.scenes ["Game Scene"] = GameScene;
		SceneManager.scenes ["Play Scene"] = PlayScene;
		SceneManager.LoadScene ("Game Scene");
		return Run ("");
	}

	// Lines: click Class.Method [n], key Escape, drag X, wait S, drive, fall.
	public static string Run (string line) {
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		int frames = 1;
		MonoBehaviour.Frame (step, () => {
			try { frames = Do (line.Split (' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine (e.Message); }
		});
		Input.down = null;
		Input.mouseX = 0;
		for (int f = 1; f < frames; f++) MonoBehaviour.Frame (step, null);
		Console.SetOut (console);
		return output + Show () + "\n";
	}

	static int Do (string[] w) {
		switch (w.FirstOrDefault ()) {
		case null:
			return 1;
		case "click":
			string name = string.Join (" ", w.Skip (1));
			var b = buttons.FirstOrDefault (b => Label (b) == name && Shown (b.where) && Shown (b.target.gameObject)
				&& (b.where.GetComponent<Button> ()?.enabled ?? true));
			if (b.target == null) Console.WriteLine ("no button for " + name);
			else b.target.Send (b.method, b.arg);
			return 1;
		case "key":
			Input.down = Enum.Parse<KeyCode> (w [1]);
			return 1;
		case "drag":
			Input.mouseX = float.Parse (w [1]);
			foreach (var g in GameObject.scene.ToArray ())
				if (Shown (g) && g.GetComponent<RotationScript_UI> () != null) g.SendMessage ("OnMouseDrag");
			return 1;
		case "wait":
			return Math.Max (1, (int) Math.Round (float.Parse (w [1]) / step));
		case "drive":
			Hit (GameObject.FindGameObjectWithTag ("finishline"), false);
			return 1;
		case "fall":
			Hit (fallCamera, true);
			return 1;
		}
		throw new ArgumentException ("unknown line: " + string.Join (" ", w));
	}

	static string Label ((GameObject where, MonoBehaviour target, string method, int arg) b) =>
		b.target.GetType ().Name + "." + b.method + (b.arg < 0 ? "" : " " + b.arg);

	// The vehicle's carbody enters a trigger: the checkpoint trigger (driving there) or the zone under the track.
	static void Hit (GameObject trigger, bool falling) {
		var player = GameObject.FindGameObjectWithTag ("Player");
		if (player == null || trigger == null || player.GetComponent<Rigidbody> ().isKinematic) return;
		var at = player.transform.position;
		player.transform.position = falling ? new Vector3 (at.x, -30, at.z) : trigger.transform.position;
		trigger.SendMessage ("OnTriggerEnter", carbody);
	}

	static bool Shown (GameObject g) =>
		g.activeSelf && GameObject.scene.Contains (g) && (!inPanel.TryGetValue (g, out var panel) || Shown (panel));

	// The scene, then each object a player sees: active, in an open panel, none of its parts disabled.
	static string Show () {
		var shown = new List<string> { SceneManager.current + ":" };
		foreach (var g in GameObject.scene) {
			bool player = g.tag == "Player";
			if (!(seen.TryGetValue (g, out bool turn) || player) || !Shown (g) || !g.parts.OfType<Behaviour> ().All (c => c.enabled)) continue;
			float heading = (g.transform.rotation.eulerAngles.y % 360 + 360) % 360;
			shown.Add (g.name + (turn || player ? "@" + heading.ToString ("0") : "")
				+ (g.GetComponent<Text> () is Text t ? " \"" + t.text + "\"" : ""));
		}
		return string.Join (" ", shown);
	}

	static GameObject Make (string name, GameObject panel = null, bool active = true, bool turn = false) {
		var g = new GameObject (name);
		g.SetActive (active);
		seen [g] = turn;
		if (panel != null) inPanel [g] = panel;
		return g;
	}

	static GameObject[] Panels (params string[] names) => names.Select ((n, k) => Make (n, active: k == 0)).ToArray ();

	static void Wire (GameObject where, MonoBehaviour target, params string[] methods) {
		foreach (var m in methods) buttons.Add ((where, target, m, -1));
	}

	static void NewScene () {
		buttons.Clear ();
		inPanel.Clear ();
		seen.Clear ();
		new GameObject ("Ads").AddComponent<Ads> ();
	}

	// The menu: six panels, the showroom with its vehicles, the level buttons (only the first enabled).
	static void GameScene () {
		NewScene ();
		var p = Panels ("MenuPanel", "ShowroomPanel", "LevelPanel", "WarningPanel", "LoadingPanel", "QuitPanel");
		var top = Make ("Coins");
		var ui = top.AddComponent<Ui_Controller> ();
		ui.panels = p;
		ui.coinstext = top.AddComponent<Text> ();
		var quit = top.AddComponent<Quit_Button> ();
		quit.quitPanel = p [5];
		var room = p [1].AddComponent<ShowRoom_Script> ();
		room.price = new [] { 0, 500, 1500 };
		room.Trucks = room.price.Select ((_, k) => Make ("Vehicle" + k, active: false, turn: true)).ToArray ();
		foreach (var v in room.Trucks) {
			var turntable = v.AddComponent<RotationScript_UI> ();
			turntable.rotSpeed = 30;
			Wire (p [1], turntable, "PlayCLicked");
		}
		room.TankPrice = p [1].AddComponent<Text> ();
		room.PlayButton = Make ("PlayButton", p [1]);
		room.LockButton = Make ("LockButton", p [1]);
		room.warrningPanel = p [3];
		var levels = p [2].AddComponent<Level_Selection_Script> ();
		levels.levelButtons = Enumerable.Range (0, 8).Select (k => Make ("Level" + k, p [2])).ToArray ();
		foreach (var b in levels.levelButtons) {
			b.AddComponent<Image> ();
			b.AddComponent<Button> ().enabled = b == levels.levelButtons [0];
			buttons.Add ((b, levels, "SelectLevel", Array.IndexOf (levels.levelButtons, b)));
		}
		Wire (p [0], ui, "PlayButton", "quitButton", "CoinsButton");
		Wire (p [0], top.AddComponent<More_Button_Script> (), "moreButton");
		Wire (p [0], top.AddComponent<Rate_Button_Script> (), "RateButton");
		Wire (p [1], room, "NextButton", "PreviosButton");
		Wire (p [1], ui, "SelectionBack");
		Wire (room.LockButton, room, "buyButton");
		Wire (room.PlayButton, ui, "SelectionPlay");
		Wire (p [2], ui, "LevelBackButton", "PlayNextScene");
		Wire (p [3], ui, "WarrningPanelQuit");
		Wire (p [5], ui, "exitQuitPanel", "QuitGame");
		Wire (p [5], quit, "quitGame");
	}

	// The level saved as LEVEL, with three checkpoints of 30 s each, the vehicle prefabs and the cameras.
	static void PlayScene () {
		NewScene ();
		var p = Panels ("InGamePanel", "TimeOverPanel", "WonPanel", "LostPanel", "PausePanel");
		var hud = new GameObject ("HUD").AddComponent<Game_UI_Controller> ();
		hud.panels = p;
		hud.coinsText = p [2].AddComponent<Text> ();
		int levelNo = PlayerPrefs.GetInt ("LEVEL");
		var level = new GameObject ("Level" + levelNo) { tag = "finishline" };
		level.AddComponent<AudioSource> ();
		var script = level.AddComponent<LevelGeneric_Script> ();
		script.levelNo = levelNo;
		script.uiControl = hud;
		script.timerText = p [0].AddComponent<Text> ();
		script.timeLeft = new float[] { 30, 30, 30 };
		var places = new [] { new Vector3 (0, 0, 100), new Vector3 (100, 0, 100), new Vector3 (100, 0, 0) };
		script.CheckPoints = places.Select ((_, k) => Make ("Checkpoint" + k, active: k == 0)).ToArray ();
		for (int k = 0; k < places.Length; k++) script.CheckPoints [k].transform.position = places [k];
		level.transform.position = places [0];
		script.startposition = new GameObject ("Start").transform;
		script.trucks = Enumerable.Range (0, 3).Select (k => new GameObject ("Vehicle" + k) { tag = "Player" }).ToArray ();
		foreach (var v in script.trucks) {
			v.AddComponent<Rigidbody> ();
			GameObject.scene.Remove (v); // a prefab is not in the scene
		}
		script.rccCamera = Make ("VehicleCamera").AddComponent<RCC_Camera> ();
		fallCamera = Make ("FallCamera", turn: true);
		fallCamera.transform.position = new Vector3 (50, 10, 50);
		script.camLookAt = fallCamera.AddComponent<Camera_LookAt_Script> ();
		script.camLookAt.enabled = false;
		var arrow = Make ("Arrow", turn: true);
		arrow.tag = "arrow";
		arrow.AddComponent<Arrow_Script> ().targets = script.CheckPoints;
		carbody = new GameObject ("carbody") { tag = "carbody" }.AddComponent<Collider> ();
		Wire (p [0], hud, "pauseGame", "playGame");
		for (int k = 1; k <= 3; k++) Wire (p [k], hud, "ReplayGame", "HomeButton");
		Wire (p [2], hud, "Next");
	}
}
