/*
 * Drives the title screen and the world map screen of one scene, switching between them through
 * m_menuState. Start scales a 480x800 layout of hit rectangles to the real screen, restores saved
 * progress and sound settings into COMMONDATA, and opens whichever screen g_sceneState asks for.
 * Each frame Update hides the cover sprite once, handles Escape, and sends the first touch or
 * mouse press to the handler for the current screen unless a popup is open. The world map shows 28
 * maps per world across three worlds, and choosing an unlocked map stores its number and loads the
 * play scene.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
	public AudioClip
		m_btnSound;

	private AndroidManager
		_andManager;

	/// <summary>
	/// Which screen is showing; touchProc_press and SystemKeyProc branch on it, and only setMenu
	/// and setMapselect change it.
	/// </summary>
	private enum MenuState
	{
		menu,
		mapselect,
	}
	private MenuState
		m_menuState;

	/// <summary>
	/// Hit areas in screen pixels with a top-left origin: 0 start, 1 sound toggle, 2 and 3 the two
	/// buttons that call _andManager, 4 and 5 the left and right world arrows.
	/// </summary>
	private Rect[]
		m_rectMenu;

	// Use this for initialization
	void Start ()
	{
		if (GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen("Main Menu");

		COMMONDATA.g_screen_width = Screen.width;
		COMMONDATA.g_screen_height = Screen.height;
		// Scale factors from the 480x800 reference layout; on a 1080x1920 screen they are 2.25 and
		// 2.4, so rectangle 0 starts at 104*2.25 = 234, 310*2.4 = 744.
		COMMONDATA.g_scale_x = Screen.width / 480.0f;
		COMMONDATA.g_scale_y = Screen.height / 800.0f;

		COMMONDATA.g_mapInfo = null;
		COMMONDATA.g_playerInfo = null;

		m_rectMenu = new Rect[6];
		m_rectMenu [0] = new Rect (104.0f * COMMONDATA.g_scale_x, 310.0f * COMMONDATA.g_scale_y, 270.0f * COMMONDATA.g_scale_x, 76.0f * COMMONDATA.g_scale_y);
		m_rectMenu [1] = new Rect (104.0f * COMMONDATA.g_scale_x, 590.0f * COMMONDATA.g_scale_y, 270.0f * COMMONDATA.g_scale_x, 66.0f * COMMONDATA.g_scale_y);
		m_rectMenu [2] = new Rect (104.0f * COMMONDATA.g_scale_x, 430.0f * COMMONDATA.g_scale_y, 135.0f * COMMONDATA.g_scale_x, 100.0f * COMMONDATA.g_scale_y);
		m_rectMenu [3] = new Rect (240.0f * COMMONDATA.g_scale_x, 430.0f * COMMONDATA.g_scale_y, 135.0f * COMMONDATA.g_scale_x, 100.0f * COMMONDATA.g_scale_y);
		m_rectMenu [4] = new Rect (0.0f, 330.0f * COMMONDATA.g_scale_y, 50.0f * COMMONDATA.g_scale_x, 140.0f * COMMONDATA.g_scale_y);
		m_rectMenu [5] = new Rect (430.0f * COMMONDATA.g_scale_x, 330.0f * COMMONDATA.g_scale_y, 50.0f * COMMONDATA.g_scale_x, 140.0f * COMMONDATA.g_scale_y);

		// load top map number
		if (!PlayerPrefs.HasKey ("ClearMapNumber"))
			COMMONDATA.g_curMapNumber = 1;
		else
			COMMONDATA.g_curMapNumber = PlayerPrefs.GetInt ("ClearMapNumber");
		// end

		// load sound state
		if (!PlayerPrefs.HasKey ("SoundState"))
			COMMONDATA.g_soundState = 1;
		else
			COMMONDATA.g_soundState = PlayerPrefs.GetInt ("SoundState");

		// Saved values default to map 1 and sound on (1) when their keys are absent; the icon must
		// match the loaded state because only a press on rectangle 1 changes it later.
		if (COMMONDATA.g_soundState == 1)
			GameObject.Find ("Sprite_soundFlag").GetComponent<UISprite> ().spriteName = "sound_on";
		else
			GameObject.Find ("Sprite_soundFlag").GetComponent<UISprite> ().spriteName = "sound_off";
		// end

		_andManager = (AndroidManager)GameObject.Find ("AndroidManager").GetComponent ("AndroidManager");

		// Sign-in is attempted at every scene start when the component is found.
		if (_andManager != null)
			_andManager.GPGS_SignIn ();

		// A g_sceneState of 2 opens the world map directly and keeps the stored world index, since
		// setMapselect recomputes it only for 0; any other value shows the title screen.
		if (COMMONDATA.g_sceneState == 2) {
			setMapselect();
		}
		else
			setMenu ();

		_blindTime = 0;
		COMMONDATA.g_onPopup = false;
		COMMONDATA.g_onInterstitial = false;

		// Sets the NGUI root height so the screen width spans 480 units: at 1080x1920, 1920/2.25 =
		// 853.33 floors to 853.
		GameObject.Find ("UI Root (2D)").GetComponent<UIRoot> ().manualHeight = Mathf.FloorToInt (Screen.height / COMMONDATA.g_scale_x);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Accumulates frame time until more than 0.5 s has passed, then hides Sprite_cerver;
		// setting g_onBlined stops the timer from running again.
		if (!COMMONDATA.g_onBlined) {
			if (_blindTime > 0.5f) {
				_blindTime = 0.0f;
				COMMONDATA.g_onBlined = true;
				GameObject.Find ("Sprite_cerver").GetComponent<UISprite> ().enabled = false;
			} else
				_blindTime += Time.deltaTime;
		}

		SystemKeyProc ();
		touchProc ();

		// A value of 3 switches to the world map once; resetting it to 1 keeps the switch from
		// repeating on the next frame.
		if (COMMONDATA.g_state_showInterstitial == 3) {
			setMapselect ();
			COMMONDATA.g_state_showInterstitial = 1;
		}
	}

	// touch input processing
	void touchProc()
	{
		// Only the first touch is read, touches take precedence over the mouse, and at most one of
		// press, release or move runs per frame.
		if (Input.touchCount > 0) {
			if (Input.touches [0].phase == TouchPhase.Began)
				touchProc_press (Input.touches [0].position, 0);
			else if (Input.touches [0].phase == TouchPhase.Ended)
				touchProc_release (Input.touches [0].position, 0);
			else if (Input.touches [0].phase == TouchPhase.Moved)
				touchProc_move (Input.touches [0].position, 0);
		} else if (Input.GetKeyDown (KeyCode.Mouse0))	// click mouse
			touchProc_press (Input.mousePosition, 0);
		else if (Input.GetKeyUp (KeyCode.Mouse0))
			touchProc_release (Input.mousePosition, 0);
		else if (Input.GetKey (KeyCode.Mouse0))
			touchProc_move (Input.mousePosition, 0);
	}

	void touchProc_press (Vector2 pressPos, int touchID)
	{
		Vector2 tempPos = pressPos;
		// Input positions have their origin at the bottom left while the hit rectangles use the
		// top left, so y is flipped: on an 800-high screen a touch at y 490 becomes 310.
		tempPos.y = Screen.height - tempPos.y;
		Debug.Log ("=============== Menu Press Pos : " + tempPos);
		// Presses are ignored while a popup is open, leaving input to the popup's own script.
		if (!COMMONDATA.g_onPopup) {
			if (m_menuState == MenuState.menu)
				touchPress_menu (tempPos);
			else if (m_menuState == MenuState.mapselect)
				touchPress_mapselect (tempPos);
		}
	}

	void touchProc_release (Vector2 releasePos, int touchID)
	{
	}

	void touchProc_move (Vector2 movePos, int touchID)
	{
	}

	void SystemKeyProc ()
	{
		// Escape closes an open popup, returns from the world map to the title, or on the title
		// opens the exit popup.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!COMMONDATA.g_onPopup) {
				if (m_menuState == MenuState.menu) {
					COMMONDATA.g_onPopup = true;

					GameObject exitPopup = NGUITools.AddChild (GameObject.Find ("Panel"), Resources.Load ("Prefabs/Prefab_exitPopup") as GameObject);
					exitPopup.transform.localPosition = new Vector3 (66.0f, -200.0f, 0);
				} else
					setMenu ();
			} else {
				COMMONDATA.g_onPopup = false;
				// The popup is located by the name Unity gives an instantiated prefab clone.
				Destroy (GameObject.Find ("Prefab_exitPopup(Clone)").gameObject);
			}
		}
	}

	void touchPress_menu (Vector2 pressPos)
	{
		if (m_rectMenu [0].Contains (pressPos)) {
			PlaySound (m_btnSound);
			// Marks that an interstitial is being shown; Update switches to the world map when
			// this value later becomes 3.
			COMMONDATA.g_state_showInterstitial = 2;
			GameObject.Find ("Object_googleAds").GetComponent<GoogleAds> ().ShowInterstitial ();
		} else if (m_rectMenu [1].Contains (pressPos)) {
			// The click sound plays only when turning sound on, since PlaySound checks
			// g_soundState after it has changed; the new state is saved right away.
			if (COMMONDATA.g_soundState == 0) {
				COMMONDATA.g_soundState = 1;
				PlaySound (m_btnSound);
				GameObject.Find ("Sprite_soundFlag").GetComponent<UISprite> ().spriteName = "sound_on";
			} else {
				COMMONDATA.g_soundState = 0;
				GameObject.Find ("Sprite_soundFlag").GetComponent<UISprite> ().spriteName = "sound_off";
			}
			PlayerPrefs.SetInt ("SoundState", COMMONDATA.g_soundState);
		} else if (m_rectMenu [2].Contains (pressPos)) {
			PlaySound (m_btnSound);
			// The signed-in state is refreshed before being read, and a signed-out player is sent
			// to sign-in instead.
			_andManager.GPGS_getSignedState ();
			COMMONDATA.g_onGoogleLogin = _andManager.GPGS_isSignedIn ();
			if (COMMONDATA.g_onGoogleLogin) {
				// One achievement is unlocked per 28 maps in g_curMapNumber: 60 gives 60/28 = 2,
				// so achievements 1 and 2.
				for (int i = 0; i < (COMMONDATA.g_curMapNumber / 28); i++)
					_andManager.GPGS_unlockAchievement (i + 1);
				_andManager.GPGS_loadAchievement ();
			} else {
				_andManager.GPGS_SignIn ();
			}
		} else if (m_rectMenu [3].Contains (pressPos)) {
			PlaySound (m_btnSound);
			_andManager.GPGS_getSignedState ();
			COMMONDATA.g_onGoogleLogin = _andManager.GPGS_isSignedIn ();
			if (COMMONDATA.g_onGoogleLogin)
				_andManager.GPGS_loadLeaderboard ();
			else
				_andManager.GPGS_SignIn ();
		}
	}

	void touchPress_mapselect (Vector2 pressPos)
	{
		int selectMapIndex = getMapIndex (pressPos);
		if (selectMapIndex > 0) {
			// Map numbers are global: cell 5 in world 1 is map 5 + 28 = 33, and it can be played
			// only when it is at most g_curMapNumber.
			if ((selectMapIndex + COMMONDATA.g_selectWroldIndex * 28) <= COMMONDATA.g_curMapNumber) {
				COMMONDATA.g_selectMapNumber = selectMapIndex + COMMONDATA.g_selectWroldIndex * 28;
				Application.LoadLevel ("ExitBall_play");
			}
		} else if (m_rectMenu [4].Contains (pressPos)) {
			// The index stays within 0 to 2; after moving, the background, markers and arrow
			// sprites are rebuilt for the new world.
			if (COMMONDATA.g_selectWroldIndex > 0)
				COMMONDATA.g_selectWroldIndex--;
			GameObject.Find ("Sprite_menuBG").GetComponent<UISprite> ().spriteName = "world_map_0" + (COMMONDATA.g_selectWroldIndex + 1);
			setLockMap ();
			// World 0 hides the left arrow and world 2 gives the right arrow the world_map_errow
			// sprite; middle worlds show world_map_errow2 on both.
			if (COMMONDATA.g_selectWroldIndex == 0) {
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
			} else if (COMMONDATA.g_selectWroldIndex == 2) {
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow";
			} else {
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
			}
		} else if (m_rectMenu [5].Contains (pressPos)) {
			if (COMMONDATA.g_selectWroldIndex < 2)
				COMMONDATA.g_selectWroldIndex++;
			GameObject.Find ("Sprite_menuBG").GetComponent<UISprite> ().spriteName = "world_map_0" + (COMMONDATA.g_selectWroldIndex + 1);
			setLockMap ();
			if (COMMONDATA.g_selectWroldIndex == 0) {
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
			} else if (COMMONDATA.g_selectWroldIndex == 2) {
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow";
			} else {
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
				GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
				GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
			}
		}
	}

	/// <summary>
	/// Shows the title screen: hides the arrows, shows the sound icon and removes every object
	/// tagged tag_lock left by setLockMap.
	/// </summary>
	void setMenu ()
	{
		m_menuState = MenuState.menu;
		GameObject.Find ("Sprite_menuBG").GetComponent<UISprite> ().spriteName = "title";
		GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = false;
		GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = false;
		GameObject.Find ("Sprite_soundFlag").GetComponent<UISprite> ().enabled = true;
		GameObject[] lockMaps = GameObject.FindGameObjectsWithTag ("tag_lock");
		for (int i = 0; i < lockMaps.Length; i++)
			Destroy (lockMaps [i]);
		// An interstitial is loaded only while the value is 0, and moving it to 1 keeps later
		// returns to the title from loading again.
		if (COMMONDATA.g_state_showInterstitial == 0) {
			COMMONDATA.g_state_showInterstitial = 1;
			GameObject.Find ("Object_googleAds").GetComponent<GoogleAds> ().LoadInterstitial ();
		}
		// Recording 0 makes the next setMapselect pick the world from g_curMapNumber.
		COMMONDATA.g_sceneState = 0;
	}

	/// <summary>
	/// Shows the world map for g_selectWroldIndex, sets the arrow sprites, rebuilds markers and
	/// records g_sceneState 1.
	/// </summary>
	void setMapselect ()
	{
		m_menuState = MenuState.mapselect;
		if (COMMONDATA.g_sceneState == 0) {
			// Opens on the world holding the current top map: 30 gives (30-1)/28 = 1, and 85 gives
			// 3, clamped to 2.
			COMMONDATA.g_selectWroldIndex = (COMMONDATA.g_curMapNumber - 1) / 28;
			if (COMMONDATA.g_selectWroldIndex > 2)
				COMMONDATA.g_selectWroldIndex = 2;
		}
		GameObject.Find ("Sprite_menuBG").GetComponent<UISprite> ().spriteName = "world_map_0" + (COMMONDATA.g_selectWroldIndex + 1);
		GameObject.Find ("Sprite_soundFlag").GetComponent<UISprite> ().enabled = false;
		if (COMMONDATA.g_selectWroldIndex == 0) {
			GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = false;
			GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow";
			GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
		} else if (COMMONDATA.g_selectWroldIndex == 2) {
			GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
			GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow";
		} else {
			GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().enabled = true;
			GameObject.Find ("Sprite_leftArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
			GameObject.Find ("Sprite_rightArrow").GetComponent<UISprite> ().spriteName = "world_map_errow2";
		}
		setLockMap ();
		COMMONDATA.g_sceneState = 1;
		GameObject.Find ("Sprite_cerver").GetComponent<UISprite> ().enabled = false;
	}

	/// <summary>
	/// Removes old markers, then for each of the 28 cells adds a completed marker below
	/// g_curMapNumber, a lock above it, and nothing on the current map itself.
	/// </summary>
	void setLockMap ()
	{
		GameObject[] lockMaps = GameObject.FindGameObjectsWithTag ("tag_lock");
		for (int i = 0; i < lockMaps.Length; i++)
			Destroy (lockMaps [i]);

		for (int i = 1; i <= 28; i++) {
			// With g_curMapNumber 30 in world 1, cell 1 is map 29 and gets the completed marker,
			// cell 2 is map 30 and gets none, and cells 3 to 28 are locked.
			if ((i + COMMONDATA.g_selectWroldIndex * 28) < COMMONDATA.g_curMapNumber) {
				GameObject complete = NGUITools.AddChild (GameObject.Find ("Panel"), Resources.Load ("Prefabs/Prefab_complete") as GameObject);
				// Cells form a 4-column grid 92 units apart in NGUI local space, where y grows
				// upward: cell 5 is column 0, row 1, so the marker goes to (63, -220).
				complete.transform.localPosition = new Vector3 (63 + (i - 1) % 4 * 92, -128 - (i - 1) / 4 * 92, 0);
			} else if ((i + COMMONDATA.g_selectWroldIndex * 28) > COMMONDATA.g_curMapNumber) {
				GameObject complete = NGUITools.AddChild (GameObject.Find ("Panel"), Resources.Load ("Prefabs/Prefab_lock") as GameObject);
				complete.transform.localPosition = new Vector3 (70 + (i - 1) % 4 * 92, -74 - (i - 1) / 4 * 92, 0);
			}
		}
	}

	/// <summary>
	/// Returns the 1-based cell under pressPos, or 0 when no cell contains it, which lets the
	/// caller fall through to the arrow checks.
	/// </summary>
	int getMapIndex (Vector2 pressPos)
	{
		Rect[] rectMap = new Rect[28];

		// Same 4-column grid in scaled screen pixels: i = 5 is column 1, row 1, at (149, 153)
		// before scaling, and is returned as 6.
		for (int i = 0; i < 28; i++)
			rectMap [i] = new Rect ((57 + (i % 4) * 92) * COMMONDATA.g_scale_x, (61 + (i / 4) * 92) * COMMONDATA.g_scale_y, 92 * COMMONDATA.g_scale_x, 92 * COMMONDATA.g_scale_y);

		for (int i = 0; i < 28; i++) {
			if (rectMap [i].Contains (pressPos))
				return (i + 1);
		}
		return 0;
	}

	/// <summary>
	/// Seconds accumulated by Update before Sprite_cerver is hidden; Start resets it to 0.
	/// </summary>
	private float
		_blindTime;

	// sound player
	void PlaySound (AudioClip soundClip)
	{
		// Plays only while g_soundState is 1, using the AudioSource on this object.
		if (COMMONDATA.g_soundState == 1)
			GetComponent<AudioSource> ().PlayOneShot (soundClip);
	}
}
