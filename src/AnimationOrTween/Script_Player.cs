using UnityEngine;

public class Script_Player : MonoBehaviour {

	private Rect m_pauseRect;
	private Rect m_backRect;
	
	private int _moveState;
	
	private Vector3 _moveStartPos;
	private Vector3 _pressPos;
	private Vector3 _movePos;
	private Vector3 _deltaPos;
	
	private Vector3 _startPos;
	private Vector3 _keyPos;
	
	public AudioClip m_AC_key;
	public AudioClip m_AC_die;
	public AudioClip m_AC_btn;
	
	private bool onTutorial = false;
	
	private Vector2[] _checkPos;
	private float _moveSpeed;
	
	// Use this for initialization
	void Start () {
		
		_moveSpeed = 0.5f;
		
		m_pauseRect = new Rect(410f*COMMONDATA.g_scale_x, 0f, 70f*COMMONDATA.g_scale_x, 70f*COMMONDATA.g_scale_y);
		m_backRect = new Rect(0f, 0f, 70f*COMMONDATA.g_scale_x, 70f*COMMONDATA.g_scale_y);
		
		_moveState = 0;
		
		_checkPos = new Vector2[16];
		_checkPos[0] = new Vector2(0, 9);
		_checkPos[1] = new Vector2(0, 11);
		_checkPos[2] = new Vector2(9, 0);
		_checkPos[3] = new Vector2(11, 0);
		_checkPos[4] = new Vector2(19, 9);
		_checkPos[5] = new Vector2(19, 11);
		_checkPos[6] = new Vector2(9, 19);
		_checkPos[7] = new Vector2(11, 19);
		_checkPos[8] = new Vector2(4, 2);
		_checkPos[9] = new Vector2(2, 4);
		_checkPos[10] = new Vector2(4, 17);
		_checkPos[11] = new Vector2(2, 15);
		_checkPos[12] = new Vector2(15, 2);
		_checkPos[13] = new Vector2(17, 4);
		_checkPos[14] = new Vector2(15, 17);
		_checkPos[15] = new Vector2(17, 15);
	}

	// Update is called once per frame
	void Update () {
		
		// Input and movement run only in state 1; pressing back sets state 2, which freezes the
		// player while the interstitial is shown.
		if(COMMONDATA.g_state_showInterstitial == 1){
			touchProc();
			
			if(!COMMONDATA.g_onContinue && !COMMONDATA.g_onPause){
				if(_moveState == 1){
					// At 480x800 a screen pixel maps one-to-one to a local unit, so the drag is
					// used unscaled.
					if(Screen.width == 480 && Screen.height == 800){
						_deltaPos = _movePos - _pressPos;
						// Touch y was flipped to a top-down origin, but local y grows upward, so
						// the delta's sign is flipped back.
						_deltaPos.y = -_deltaPos.y;
						// Position is always start plus total drag, never accumulated per frame,
						// so repeated frames do not drift.
						transform.localPosition = _moveStartPos + _deltaPos;
						
						checkMapCollision();
					}else{
						_deltaPos = _movePos - _pressPos;
						_deltaPos.y = -_deltaPos.y;
						// Scales to a 1080x1920 reference, then halves. For example, a 100 px drag
						// on a 720-wide screen moves 100*1080/720*0.5 = 75 units.
						_deltaPos.x = _deltaPos.x*1080/Screen.width*_moveSpeed;
						_deltaPos.y = _deltaPos.y*1920/Screen.height*_moveSpeed;
						
						transform.localPosition = _moveStartPos + _deltaPos;
						
						checkMapCollision();
					}
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		string name = other.gameObject.name;
		
		if(name.Contains("key")){
			if(!COMMONDATA.g_onOpenDoor){
				PlaySound(m_AC_key);
				COMMONDATA.g_onOpenDoor = true;
				// The key's position is stored before it is destroyed so that reSet can respawn it
				// in the same place.
				_keyPos = other.transform.localPosition;
				Destroy(other.gameObject);
				GameObject.Find("Prefab_exit(Clone)").GetComponent<UISprite>().spriteName = "door_02";
			}
		}else if(name.Contains("npc")){
			reSet();
			other.gameObject.GetComponent<Script_NPC>().reSet();
			GameObject.Find("Prefab_exit(Clone)").GetComponent<Script_Exit>().reSet();
		}else if(name.Contains("exit")){
			// The exit counts only once the key has been taken.
			if(COMMONDATA.g_onOpenDoor){
				COMMONDATA.g_onClearStage = true;
			}
		}
	}
	
	void touchProc(){
			
		if(Input.touchCount > 0){
		
			// Only the first touch drives input. The mouse branch runs only when there are no
			// touches.
			if(Input.touches[0].phase == TouchPhase.Began){
				touchProc_press(Input.touches[0].position, 0);
			}else if(Input.touches[0].phase == TouchPhase.Ended){
				touchProc_release(Input.touches[0].position, 0);
			}else if(Input.touches[0].phase == TouchPhase.Moved){
				touchProc_move(Input.touches[0].position, 0);
			}
		}else{
			if(Input.GetKeyDown(KeyCode.Mouse0))
			{
				touchProc_press(Input.mousePosition, 0);
			}else if(Input.GetKeyUp(KeyCode.Mouse0))
			{
				touchProc_release(Input.mousePosition, 0);
			}else if(Input.GetKey(KeyCode.Mouse0))
			{
				touchProc_move(Input.mousePosition, 0);
			}
		}
	}
	
	private void touchProc_press(Vector2 pressPos, int touchID){
		Vector2 temp = pressPos;
		// Flips to a top-left origin so that the button rects, measured from the top, can be
		// tested.
		temp.y = Screen.height-temp.y;
		
		if(!COMMONDATA.g_onPause){
			if(m_pauseRect.Contains(temp)){
				PlaySound(m_AC_btn);
				COMMONDATA.g_onPause = true;
				GameObject.Find("Sprite_pause").GetComponent<UISprite>().enabled = true;
			}else if(m_backRect.Contains(temp)){
				PlaySound(m_AC_btn);
				COMMONDATA.g_state_showInterstitial = 2;
				GameObject.Find("Object_googleAds").GetComponent<GoogleAds>().ShowInterstitial();
			}else{
				// A drag can start anywhere outside the two buttons.
				_moveState = 1;
				_pressPos = temp;
				_moveStartPos = transform.localPosition;
				_movePos = _pressPos;
			}
		}else{
		
			// While the tutorial is shown, any tap dismisses it; otherwise only the pause rect
			// unpauses.
			if(COMMONDATA.g_onTutorial){
				COMMONDATA.g_onTutorial = false;
				
				PlaySound(m_AC_btn);
				
				COMMONDATA.g_onPause = false;	
				GameObject.Find("Sprite_tutorial").GetComponent<UISprite>().enabled = false;
			}else if(m_pauseRect.Contains(temp)){
				PlaySound(m_AC_btn);
				COMMONDATA.g_onPause = false;
				GameObject.Find("Sprite_pause").GetComponent<UISprite>().enabled = false;
			}
		}
	}
	
	private void touchProc_release(Vector2 releasePos, int touchID){
		if(COMMONDATA.g_onPause){
			return;
		}
		
		_moveState = 0;
		_pressPos = Vector3.zero;
		_movePos = Vector3.zero;
		_deltaPos = Vector3.zero;
	}
	
	private void touchProc_move(Vector2 movePos, int touchID){
		if(COMMONDATA.g_onPause){
			return;
		}
		
		Vector2 temp = movePos;
		temp.y = Screen.height-temp.y;
		
		if(_moveState == 1){
			_movePos = temp;
		}
	}
	
	/// <summary>
	/// Tests each solid cell of the 16x16 player mask against the 480x480 map, where 0 marks a
	/// wall.
	/// </summary>
	void checkMapCollision(){
		//플레이어의 크기에 맞춰서 검사를 한다.
		//플레이어의 위치가 원점이 아닐 수 있으므로 Floor 함수로 정수화 하고
		//원점에서의 위치를 계산한다. 혼란을 방지하기 위해 원점에서의 좌표를 따로 선언해서 관리해준다
		for(int player_x=0; player_x<16; player_x++){
			for(int player_y=0; player_y<16; player_y++){
				//플레이어 16,16의 크기로 검사한다.
				if(COMMONDATA.g_playerInfo[player_x,player_y] == 1){
					//원점에서의 x
					int base_x = Mathf.FloorToInt(this.gameObject.transform.localPosition.x) + player_x;
					//원점에서의 y
					int base_y = (Mathf.FloorToInt(-this.gameObject.transform.localPosition.y) - 80) + player_y;
					
					// Clamping makes off-map cells read the border cell instead of going out of
					// range.
					if(base_x < 0) base_x = 0;
					if(base_x > 479) base_x = 479;
					if(base_y < 0) base_y = 0;
					if(base_y > 479) base_y = 479;
					
					if(COMMONDATA.g_mapInfo[base_x,base_y] == 0){
						reSet();
						GameObject.Find("Prefab_exit(Clone)").GetComponent<Script_Exit>().reSet();
						npcReset();
						// Stop at the first wall cell so the reset, the respawn and the sound
						// happen only once.
						return;
					}
				}
			}
		}
	}
	
	void npcReset(){
		GameObject[] Enemys = GameObject.FindGameObjectsWithTag("tag_npc");
		
		for(int i=0;i<Enemys.Length;i++){
			Enemys[i].GetComponent<Script_NPC>().reSet();
		}
	}
	
	/// <summary>
	/// Records the respawn point without moving the player, and clears the stored key position.
	/// </summary>
	public void setPos(Vector3 curPos){
		_startPos = curPos;
		
		_moveState = 0;
		_pressPos = Vector3.zero;
		_movePos = Vector3.zero;
		_deltaPos = Vector3.zero;
		_keyPos = Vector3.zero;
	}
	
	public void reSet(){
		this.transform.localPosition = _startPos;
		COMMONDATA.g_onRePlay = true;
		
		_moveState = 0;
		_pressPos = Vector3.zero;
		_movePos = Vector3.zero;
		_deltaPos = Vector3.zero;
		
		// The key is recreated only if it was picked up, and the door closes again.
		if(COMMONDATA.g_onOpenDoor){
			COMMONDATA.g_onOpenDoor = false;
			
			GameObject key = NGUITools.AddChild(GameObject.Find("Panel"), Resources.Load("Prefabs/Prefab_key") as GameObject);
			key.transform.localPosition = _keyPos;
		}
		PlaySound(m_AC_die);
	}
	
	void PlaySound(AudioClip soundClip){
		// Sound plays only when g_soundState is 1.
		if(COMMONDATA.g_soundState == 1){
			audio.PlayOneShot(soundClip);
		}
	}
}

namespace AnimationOrTween{
	/// <summary>
	/// How will the tween behave when something happens?
	/// </summary>
	public enum Trigger
	{
		/// <summary>
		/// The tweening will start when OnClick() event is received.
		/// </summary>
		OnClick = 0,
		/// <summary>
		/// The tweening will play forward when OnMouseOver() event is received,
		/// and in reverse when it stops.
		/// </summary>
		OnHover = 1,
		/// <summary>
		/// The tweening will start when OnPress(true) event is received.
		/// </summary>
		OnPress = 2,
		/// <summary>
		/// The tweening will start when OnHover(true) event is received.
		/// </summary>
		OnHoverTrue = 3,
		/// <summary>
		/// The tweening will start when OnHover(false) event is received.
		/// </summary>
		OnHoverFalse = 4,
		/// <summary>
		/// The tweening will start when OnPress(true) event is received.
		/// </summary>
		OnPressTrue = 5,
		/// <summary>
		/// The tweening will start when OnPress(false) event is received.
		/// </summary>
		OnPressFalse = 6,
		/// <summary>
		/// The tweening will start when OnActivate(true) event is received.
		/// </summary>
		OnActivate = 7,
		/// <summary>
		/// The tweening will start when OnActivate(true) event is received.
		/// </summary>
		OnActivateTrue = 8,
		/// <summary>
		/// The tweening will start when OnActivate(false) event is received.
		/// </summary>
		OnActivateFalse = 9,
		/// <summary>
		/// The tweening will start when OnDoubleClick() event is received.
		/// </summary>
		OnDoubleClick = 10,
		/// <summary>
		/// The tweening will start when OnSelect(true) event is received.
		/// </summary>
		OnSelect = 11,
		/// <summary>
		/// The tweening will start when OnSelect(true) event is received.
		/// </summary>
		OnSelectTrue = 12,
		/// <summary>
		/// The tweening will start when OnSelect(false) event is received.
		/// </summary>
		OnSelectFalse = 13,
	}

	/// <summary>
	/// Direction that the tween will animate in.
	/// </summary>
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What happens to the tween after the animation completes?
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// Do nothing. The tweener stays enabled.
		/// </summary>
		DoNotDisable = 0,
		/// <summary>
		/// Disables the tweener after it's done playing forward.
		/// </summary>
		DisableAfterForward = 1,
		/// <summary>
		/// Disables the tweener after it's done playing in reverse.
		/// </summary>
		DisableAfterReverse = -1,
	}
}
