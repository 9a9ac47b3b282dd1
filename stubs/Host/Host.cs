// The host plays Unity's part: it builds the two scenes and the prefabs that the scripts look
// up (engine scenes are not written), runs the frames and takes the typed commands.
using System;
using System.Globalization;
using UnityEngine;

static class Host
{
	static void Main (string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Unity gets the screen size from the device; here it is the first two arguments, and 480
		// by 800 unless at least two are given.
		Screen.width = args.Length > 1 ? int.Parse (args [0]) : 480;
		Screen.height = args.Length > 1 ? int.Parse (args [1]) : 800;
		BuildPrefabs ();
		Engine.buildScene = BuildScene;
		Engine.scene = "ExitBall_menu";
		BuildScene (Engine.scene);
		Engine.Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			float[] n = Array.ConvertAll (w [1..], float.Parse);
			switch (w [0]) {
			case "tap":
				Mouse (n [0], n [1], true, false);
				Mouse (n [0], n [1], false, true);
				break;
			case "drag":
				Mouse (n [0], n [1], true, false);
				int steps = (int)Math.Ceiling (Math.Sqrt ((n [2] - n [0]) * (n [2] - n [0]) + (n [3] - n [1]) * (n [3] - n [1])) / 4);
				for (int i = 1; i <= steps; i++)
					Mouse (n [0] + (n [2] - n [0]) * i / steps, n [1] + (n [3] - n [1]) * i / steps, false, false);
				Mouse (n [2], n [3], false, true);
				break;
			case "back":
				Input.escape = true;
				Engine.Frame ();
				Input.escape = false;
				Engine.Frame ();
				break;
			case "wait":
				// Unity frames follow real time; here each frame is a fixed 0.02 seconds, so wait
				// 1 runs 50 frames and wait 0.5 runs 25.
				for (int i = 0; i < Math.Round (n [0] / Engine.frameTime); i++)
					Engine.Frame ();
				break;
			case "show":
				Show ();
				break;
			case "quit":
				return;
			default:
				Console.WriteLine ("commands: tap X Y, drag X1 Y1 X2 Y2, back, wait S, show, quit");
				break;
			}
		}
	}

	// screen pixels from the top-left corner; Unity counts the mouse's y from the bottom
	// the button is held from the frame it goes down until the frame it comes up
	static void Mouse (float x, float y, bool down, bool up)
	{
		Input.mousePosition = new Vector3 (x, Screen.height - y, 0);
		Input.down = down;
		Input.held = !up;
		Input.up = up;
		Engine.Frame ();
		Input.down = Input.held = Input.up = false;
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Engine.scene);
		foreach (GameObject go in Engine.objects) {
			UISprite sprite = go.GetComponent<UISprite> ();
			Vector3 p = go.transform.localPosition;
			Console.WriteLine (go.name + " " + p.x + "," + p.y + (sprite == null ? "" : " " + (sprite.enabled ? sprite.spriteName : "hidden")));
		}
	}

	static void BuildScene (string scene)
	{
		bool menu = scene == "ExitBall_menu";
		// Unity loads scenes from files; here each load rebuilds the objects in code, and only the
		// menu scene gets the ad, billing and analytics objects.
		new GameObject ("AndroidManager").AddComponent<AndroidManager> ();
		if (menu) {
			new GameObject ("Object_googleAds").AddComponent<GoogleAds> ();
			new GameObject ("GoogleIAB").AddComponent<GoogleIABEventListener> ();
			new GameObject ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
		}
		GameObject root = new GameObject ("UI Root (2D)");
		root.AddComponent<UIRoot> ();
		GameObject panel = new GameObject ("Panel");
		panel.transform.parent = root.transform;
		string sprites = menu ? "Sprite_menuBG title,Sprite_soundFlag sound_on,Sprite_leftArrow world_map_errow,Sprite_rightArrow world_map_errow2,Sprite_cerver cover"
			: "Sprite_map map,Sprite_time_second_01 time_3,Sprite_time_second_02 time_0,Sprite_time_centisecond_01 time_0,Sprite_time_centisecond_02 time_0,Sprite_pause pause,Sprite_tutorial tutorial";
		foreach (string s in sprites.Split (',')) {
			GameObject go = new GameObject (s.Split (' ') [0]);
			go.AddComponent<UISprite> ().spriteName = s.Split (' ') [1];
			go.transform.parent = panel.transform;
		}
		GameObject game = new GameObject (menu ? "GameMenu" : "GameMain");
		if (menu)
			game.AddComponent<GameMenu> ().m_btnSound = new AudioClip ("btn");
		else
			game.AddComponent<GameMain> ().m_AC_clear = new AudioClip ("clear");
		game.AddComponent<AudioSource> ();
	}

	static GameObject Prefab (string name, string tag = "Untagged")
	{
		GameObject go = new GameObject (name, true) { tag = tag };
		Resources.prefabs ["Prefabs/" + name] = go;
		return go;
	}

	static void BuildPrefabs ()
	{
		GameObject player = Prefab ("Prefab_player");
		Script_Player script = player.AddComponent<Script_Player> ();
		script.m_AC_key = new AudioClip ("key");
		script.m_AC_die = new AudioClip ("die");
		script.m_AC_btn = new AudioClip ("btn");
		player.AddComponent<AudioSource> ();
		player.AddComponent<Collider> ();
		GameObject key = Prefab ("Prefab_key");
		key.AddComponent<Script_Key> ();
		key.AddComponent<Collider> ();
		GameObject exit = Prefab ("Prefab_exit");
		exit.AddComponent<UISprite> ().spriteName = "door_01";
		exit.AddComponent<Script_Exit> ();
		exit.AddComponent<Collider> ();
		GameObject npc = Prefab ("Prefab_npc_01", "tag_npc");
		npc.AddComponent<Script_NPC> ();
		npc.AddComponent<Collider> ();
		foreach (GameObject popup in new[] { Prefab ("Prefab_exitPopup").AddComponent<PopupExit> ().gameObject, Prefab ("Prefab_continuePopup").AddComponent<PopupContinue> ().gameObject })
			foreach (string button in new[] { "tag_btnYes pop_btn_0001", "tag_btnNo pop_btn_0002" }) {
				GameObject go = new GameObject ("Sprite_" + button.Split (' ') [0].Substring (4), true) { tag = button.Split (' ') [0] };
				go.AddComponent<UISprite> ().spriteName = button.Split (' ') [1];
				go.transform.parent = popup.transform;
			}
		Prefab ("Prefab_complete", "tag_lock");
		Prefab ("Prefab_lock", "tag_lock");
	}
}
