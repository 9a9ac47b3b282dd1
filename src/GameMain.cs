/*
 * Runs one stage of a maze game. setStage loads a map text asset and an NPC text asset from
 * Resources, builds the map, player, key, exit and NPC objects, and starts a 30-second countdown
 * drawn as four digit sprites. Update polls flags in the shared static COMMONDATA class, which
 * popups, the GoogleAds object and the purchase listener also write, to pause, offer a continue,
 * replay or clear. On clear, check_GPGS stores the best remaining time per stage in PlayerPrefs.
 * The next stage is then loaded directly, or only after an interstitial ad, whose end GoogleAds
 * signals by setting g_state_showInterstitial to 3.
 */
using UnityEngine;

public class GameMain : MonoBehaviour
{
	private AndroidManager _andManager;
	/// <summary>
	/// One-based; the map and NPC file names, the atlas and the ad cadence are all derived from it,
	/// and it is raised by one on each clear.
	/// </summary>
	private int m_playMapNumber = 0;		// 현재 플레이할 스테이지 번호
	/// <summary>
	/// Local copy of COMMONDATA.g_onPause; Update compares the two to notice when a pause starts or
	/// ends.
	/// </summary>
	private bool m_onPause = false;
	/// <summary>
	/// True from time-over until the continue popup is resolved, so the popup is spawned once and
	/// not on every frame.
	/// </summary>
	private bool m_onContinue = false;

	public AudioClip m_AC_clear;									// Class Audio Clip Image

	// ========= Stage 정보
	private float m_playTime = 0;					// 제한 시간	
	/// <summary>
	/// Counts up from 0 to m_playTime; the remaining time shown and recorded is m_playTime minus
	/// this value.
	/// </summary>
	private float m_elapsedTime_play = 0f;				// 플레이어 스테이지 진행 시간

	// Use this for initialization
	void Start ()
	{
		// One cell per pixel of the 480x480 map image read in set_mapObject_map: 0 where the pixel
		// is pure black, 1 elsewhere.
		COMMONDATA.g_mapInfo = new int[480,480];			// 맵 오브젝트 정보(벽 여부)
		COMMONDATA.g_playerInfo = new int[20,20];	// 플레이어 오브젝트 정보(벽 여부)

		Debug.Log("========= Play Screen Size : " + Screen.width + "/" + Screen.height);

		_andManager = (AndroidManager)GameObject.Find("AndroidManager").GetComponent("AndroidManager");

		m_playMapNumber = COMMONDATA.g_selectMapNumber;					// 현재 선택된 맵 번호
		COMMONDATA.g_sceneState = 2;
		// UI height in the scaled space, for example a screen height of 1920 with g_scale_x 2
		// gives 960.
		GameObject.Find ("UI Root (2D)").GetComponent<UIRoot>().manualHeight = Mathf.FloorToInt (Screen.height / COMMONDATA.g_scale_x);

		setStage(m_playMapNumber);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// State 3 means an interstitial closed or could not be shown. g_onInterstitial is true
		// only after a stage clear started the ad, so an ad opened by Escape sends the player to
		// the menu; otherwise the stage already advanced to is loaded. Setting the state back to 1
		// lets the timer run again.
		if(COMMONDATA.g_state_showInterstitial == 3)
		{
			if(COMMONDATA.g_onInterstitial == false)
			{
				Application.LoadLevel("ExitBall_menu");
			}
			else if(m_playMapNumber > COMMONDATA.g_maxStage)
			{
				Application.LoadLevel("ExitBall_menu");
			}
			else
			{
				setStage(m_playMapNumber);
			}
			COMMONDATA.g_state_showInterstitial = 1;
			return;
		}

		SystemKeyProc();

		//===============  Game Play
		if(m_onPause == false)
		{
			// Entering pause: the frame ends here, so the timer and display do not advance on this
			// frame.
			if(COMMONDATA.g_onPause == true)
			{
				m_onPause = true;
				return;
			}
			// 광고가 끝난후 게임이 시작된다.
			if(COMMONDATA.g_state_showInterstitial == 1)
			{
				if(m_elapsedTime_play < m_playTime)
				{
					m_elapsedTime_play += Time.deltaTime;
				}
				else if(m_onContinue == false)
				{
					// Time Over : Continue Popup
					m_elapsedTime_play = m_playTime;
					m_onContinue = true;
					COMMONDATA.g_onContinue = true;
					COMMONDATA.g_onPopup = true;
					GameObject continuePopup = NGUITools.AddChild(GameObject.Find ("Panel"), Resources.Load("Prefabs/Prefab_continuePopup") as GameObject);
					continuePopup.transform.localPosition = new Vector3 (66.0f, -200.0f, 0);
				}
				else
				{
					// The popup cleared g_onContinue without a purchase, so the player and exit
					// return to their start positions and the timer restarts.
					if(COMMONDATA.g_onContinue == false)
					{
						GameObject.Find("Prefab_player(Clone)").GetComponent<Script_Player>().reSet();
						GameObject.Find("Prefab_exit(Clone)").GetComponent<Script_Exit>().reSet();
						m_elapsedTime_play = 0f;
						m_onContinue = false;
					}

					// 광고 끝난 후 정상적으로 Purchases
					if(COMMONDATA.g_purchaseState == 1)
					{
						m_elapsedTime_play = 0f;
						m_onContinue = false;
						COMMONDATA.g_onContinue = false;
						COMMONDATA.g_purchaseState = 0;
						
						GameObject.Find("Sprite_time_second_01").GetComponent<UISprite>().spriteName = "time_3";
						GameObject.Find("Sprite_time_second_02").GetComponent<UISprite>().spriteName = "time_0";
						GameObject.Find("Sprite_time_centisecond_01").GetComponent<UISprite>().spriteName = "time_0";
						GameObject.Find("Sprite_time_centisecond_02").GetComponent<UISprite>().spriteName = "time_0";
					}
					// 광고 끝났으나 Purchases 취소
					else if(COMMONDATA.g_purchaseState == 2)
					{
						Debug.Log("============ Purchase Faile or Cancle");
						GameObject.Find("Prefab_player(Clone)").GetComponent<Script_Player>().reSet();
						GameObject.Find("Prefab_exit(Clone)").GetComponent<Script_Exit>().reSet();
						m_elapsedTime_play = 0f;
						m_onContinue = false;
						COMMONDATA.g_onContinue = false;
						COMMONDATA.g_purchaseState = 0;
					}
				}
			}
		}
		//===============  Game Pause
		else if(COMMONDATA.g_onPause == false)
		{
			m_onPause = false;
			return;
		}

		// Digits of the remaining time: 12.345 seconds gives floor 12, so the first two digits are
		// 1 and 2; floor 123.45 mod 10 gives 3 and floor 1234.5 mod 10 gives 4, so the display
		// reads 12.34.
		GameObject.Find("Sprite_time_second_01").GetComponent<UISprite>().spriteName = "time_" + Mathf.FloorToInt(m_playTime - m_elapsedTime_play) / 10;
		GameObject.Find("Sprite_time_second_02").GetComponent<UISprite>().spriteName = "time_" + Mathf.FloorToInt(m_playTime - m_elapsedTime_play) % 10;
		GameObject.Find("Sprite_time_centisecond_01").GetComponent<UISprite>().spriteName = "time_" + Mathf.FloorToInt((m_playTime - m_elapsedTime_play) * 10) % 10;
		GameObject.Find("Sprite_time_centisecond_02").GetComponent<UISprite>().spriteName = "time_" + Mathf.FloorToInt((m_playTime - m_elapsedTime_play) * 100) % 10;

		// 팝업에서 다시 시작을 선택하였을 경우
		if(COMMONDATA.g_onRePlay == true)
		{
			m_elapsedTime_play = 0f;
			COMMONDATA.g_onRePlay = false;
			GameObject.Find("Sprite_time_second_01").GetComponent<UISprite>().spriteName = "time_3";
			GameObject.Find("Sprite_time_second_02").GetComponent<UISprite>().spriteName = "time_0";
			GameObject.Find("Sprite_time_centisecond_01").GetComponent<UISprite>().spriteName = "time_0";
			GameObject.Find("Sprite_time_centisecond_02").GetComponent<UISprite>().spriteName = "time_0";
			
			reSetNPC_Object();
		}

		// Stage Clear 하였다!!
		if(COMMONDATA.g_onClearStage == true)
		{
			// Sound Play
			PlaySound(m_AC_clear);

			Destroy(GameObject.Find("Prefab_exit(Clone)").gameObject);
			Destroy(GameObject.Find("Prefab_player(Clone)").gameObject);
			
			// Object Release
			releaseNPC_Object();

			// Must run before m_playMapNumber is raised, because it keys the record by the number
			// of the stage just cleared.
			check_GPGS();

			// Stage +1
			m_playMapNumber++;

			// On Google Ads
			if(m_playMapNumber > COMMONDATA.g_curMapNumber)
			{
				COMMONDATA.g_curMapNumber = m_playMapNumber;
				PlayerPrefs.SetInt("ClearMapNumber",COMMONDATA.g_curMapNumber);			// Save Clear Map Number

				// 광고	on
				if((m_playMapNumber-1) % 4 == 0)
				{
					// Cleared here because setStage, which normally clears it, is not called until
					// the ad ends; otherwise this branch would run again next frame.
					COMMONDATA.g_onClearStage = false;
					COMMONDATA.g_onInterstitial = true;
					COMMONDATA.g_state_showInterstitial = 2;			// 광고 로드 시작
					GameObject.Find("Object_googleAds").GetComponent<GoogleAds>().ShowInterstitial();
				}
				// 광고 off
				else
				{
					setStage(m_playMapNumber);
				}
			}
			// OFF Google Ads
			else if(m_playMapNumber <= COMMONDATA.g_maxStage)
			{
				setStage(m_playMapNumber);
			}
			else
			{
				Application.LoadLevel("ExitBall_menu");
			}
		}
	}

	/// <summary>
	/// Stores the remaining time in hundredths as the stage record, where more time left is better:
	/// 12.345 seconds left gives 1234. Stages with no saved key add 0 to the leaderboard total,
	/// because GetInt returns 0 for a missing key.
	/// </summary>
	private void check_GPGS()
	{
		int i = 0;
		string _tmpStr = string.Empty;

		int _playTime = 0;
		int _recordTime = 0;

		long _totalRecord = 0;

		// Save Record & Send GPGS RecordData
		_tmpStr = "ClearMap_" + m_playMapNumber;
		_playTime = Mathf.FloorToInt((m_playTime - m_elapsedTime_play) * 100);

		// First Play Stage
		if(PlayerPrefs.HasKey(_tmpStr) == false)
		{
			// Save Record
			PlayerPrefs.SetInt(_tmpStr,_playTime);
			
			// Send GPGS Unlock Achievement
			for(i=0; i<COMMONDATA.g_curMapNumber; i++)
			{
				_tmpStr = "ClearMap_" + (i + 1);
				_recordTime = PlayerPrefs.GetInt(_tmpStr);
				_totalRecord += _recordTime;
			}
			
			// Google Player Services Login 시
			if(COMMONDATA.g_onGoogleLogin == true)
			{
				// Stages come in groups of 28, matching the map file naming, so clearing stage 56
				// unlocks achievement 2.
				if(m_playMapNumber % 28 == 0)
				{
					_andManager.GPGS_unlockAchievement(m_playMapNumber/28);
				}
				
				// Send Leaderboard Score (Clear Time)
				_andManager.GPGS_sendLeaderboardScore(_totalRecord);
			}
		}
		else
		{
			// Replayed stage: the record and the leaderboard total change only if more time was
			// left than the stored record.
			_recordTime = PlayerPrefs.GetInt(_tmpStr);
			
			// New Record
			if(_playTime > _recordTime)
			{
				// Save Record
				PlayerPrefs.SetInt(_tmpStr,_playTime);
				
				// Send GPGS Leaderboard Score (Clear Time)
				for(i=0; i<COMMONDATA.g_curMapNumber; i++)
				{
					_tmpStr = "ClearMap_" + (i + 1);
					_recordTime = PlayerPrefs.GetInt(_tmpStr);
					_totalRecord += _recordTime;
				}
				
				// Google Player Services Login 시
				if(COMMONDATA.g_onGoogleLogin == true)
				{
					_andManager.GPGS_sendLeaderboardScore(_totalRecord);
				}
			}
		}
	}

	// NPC Object Mgr
	private void releaseNPC_Object()
	{
		// Destroys every object tagged tag_npc; used on stage clear before the next stage spawns
		// its own NPCs.
		GameObject[] _objectArray = GameObject.FindGameObjectsWithTag("tag_npc");
		
		for(int i=0; i<_objectArray.Length; i++)
		{
			Destroy(_objectArray[i]);
		}
	}
	
	// NPC Object Mgr
	private void reSetNPC_Object()
	{
		// Returns each NPC to the state given in its init path, without destroying it.
		GameObject[] _objectArray = GameObject.FindGameObjectsWithTag("tag_npc");
		
		for(int i=0; i<_objectArray.Length; i++)
		{
			_objectArray[i].GetComponent<Script_NPC>().reSet();
		}
	}
	
	// SystemKey Procedure
	private void SystemKeyProc()
	{
		// Escape with no popup requests an interstitial; since g_onInterstitial is false during
		// play, the state-3 branch then loads the menu. Escape with the continue popup open closes
		// it and restarts the stage timer and NPCs, clearing both continue flags.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// 팝업 안 띄워져있음
			if(COMMONDATA.g_onPopup == false)
			{
				COMMONDATA.g_state_showInterstitial = 2;			// 광고 로드 시작
				GameObject.Find("Object_googleAds").GetComponent<GoogleAds>().ShowInterstitial();
			}
			else
			{
				COMMONDATA.g_onPopup = false;
				Destroy(GameObject.Find("Prefab_continuePopup(Clone)").gameObject);

				m_elapsedTime_play = 0f;
				COMMONDATA.g_onRePlay = false;
				GameObject.Find("Sprite_time_second_01").GetComponent<UISprite>().spriteName = "time_3";
				GameObject.Find("Sprite_time_second_02").GetComponent<UISprite>().spriteName = "time_0";
				GameObject.Find("Sprite_time_centisecond_01").GetComponent<UISprite>().spriteName = "time_0";
				GameObject.Find("Sprite_time_centisecond_02").GetComponent<UISprite>().spriteName = "time_0";
				
				reSetNPC_Object();
				
				m_onContinue = false;
				COMMONDATA.g_onContinue = false;
			}
		}
	}
	
	// Set Stage
	private void setStage(int stageNum)
	{
		string filePath = string.Empty;
		string filePath_npc = string.Empty;
		
		// Every flag that could carry over from the previous stage or a popup is reset before new
		// objects are created.
		StopAllCoroutines();
		
		COMMONDATA.g_onOpenDoor = false;
		COMMONDATA.g_onClearStage = false;
		COMMONDATA.g_onContinue = false;
		COMMONDATA.g_onRePlay = false;
		
		m_playTime = 30f;		// Play Limite Time = 30 초
		m_onPause = false;
		COMMONDATA.g_onPause = false;
		m_onContinue = false;
		
		GameObject.Find("Sprite_time_second_01").GetComponent<UISprite>().spriteName = "time_3";
		GameObject.Find("Sprite_time_second_02").GetComponent<UISprite>().spriteName = "time_0";
		GameObject.Find("Sprite_time_centisecond_01").GetComponent<UISprite>().spriteName = "time_0";
		GameObject.Find("Sprite_time_centisecond_02").GetComponent<UISprite>().spriteName = "time_0";
		GameObject.Find("Sprite_pause").GetComponent<UISprite>().enabled = false;
		
		// Load Map File
		if((stageNum-1)%28 + 1 < 10)			// 현재 플레이하는 Map Number
		{
			filePath = "Datas/map_0" + (((stageNum-1)/28)+1) + "_0" + ((stageNum-1)%28 + 1);
			filePath_npc = "Datas/npc_0" + (((stageNum-1)/28)+1) + "_0" + ((stageNum-1)%28 + 1);
		}
		else
		{
			filePath = "Datas/map_0" + (((stageNum-1)/28)+1) + "_" + ((stageNum-1)%28 + 1);	// 현재 플레이하는 Map Number
			filePath_npc = "Datas/npc_0" + (((stageNum-1)/28)+1) + "_" + ((stageNum-1)%28 + 1);		// 현재 플레이하는 Map Number
		}
		
		load_mapData(filePath);												// Map File Load
		load_NPCData(filePath_npc);											// NPC File Load
		
		m_elapsedTime_play = 0f;				// Object Positioning Pause 해제

		// Cleared here so that a later ad started by Escape is treated as a return to the menu.
		COMMONDATA.g_onInterstitial = false;
		
		// Stage 1 starts paused with the tutorial sprite shown; play starts when another component
		// clears g_onPause.
		if(stageNum == 1)
		{
			COMMONDATA.g_onTutorial = true;
			COMMONDATA.g_onPause = true;
			GameObject.Find("Sprite_tutorial").GetComponent<UISprite>().enabled = true;
		}
		else
		{
			COMMONDATA.g_onTutorial = false;
			GameObject.Find("Sprite_tutorial").GetComponent<UISprite>().enabled = false;
		}

		Resources.UnloadUnusedAssets();
	}
	
	// Map Object Load Function : Atlas 정보를 토대로 다수의 오브젝트 생성
	private void load_mapData(string fileName)
	{
		int i=0;
		string[] _strArray;
		string[] _strArray_tmp;
		
		TextAsset _textAsset = (TextAsset)Resources.Load(fileName);
		
		// Each map line is "name,x,y"; only the first four lines are read, and the first field is
		// routed by the substring it contains, checked in the order map, player, key, door.
		_strArray = _textAsset.text.Split("\n"[0]);
		
		for(i=0; i<4; i++)
		{
			_strArray_tmp = _strArray[i].Split(","[0]);
			
			if(_strArray_tmp[0].Contains("map") == true)
			{
				set_mapObject_map(_strArray_tmp[0],_strArray_tmp[1],_strArray_tmp[2]);
			}
			else if (_strArray_tmp[0].Contains("player") == true)
			{
				set_mapObject_player(_strArray_tmp[0],_strArray_tmp[1],_strArray_tmp[2]);
			}
			else if (_strArray_tmp[0].Contains("key") == true)
			{
				set_mapObject_key(_strArray_tmp[0],_strArray_tmp[1],_strArray_tmp[2]);
			}
			else if (_strArray_tmp[0].Contains("door") == true)
			{
				set_mapObject_door(_strArray_tmp[0],_strArray_tmp[1],_strArray_tmp[2]);
			}
		}
	}
	
	// NPC Object Load Function : Npc 동선 정보를 토대로 오브젝트 생성
	private void load_NPCData(string fileName)
	{
		int i = 0;
		int j = 0;
		string[] _strArray;
		string[] _strArray_tmp;
		
		Vector3[] _vTemp;
		
		int _startNumTmp = 0;
		int _count = 0;
		
		int _finalCount = 0;
		
		TextAsset _textAsset = (TextAsset)Resources.Load(fileName);
		
		_strArray = _textAsset.text.Split("\n"[0]);
		_count = 1;
		for(i=0; i<int.Parse(_strArray[0].Trim()); i++)
		{
			_startNumTmp = _count++;
			_finalCount = int.Parse(_strArray[_count++].Trim());
			_vTemp = new Vector3[_finalCount];
			for(j=0; j<_finalCount; j++)
			{
				_strArray_tmp = _strArray[_count++].Split(","[0]);
				_vTemp[j] = new Vector3(float.Parse(_strArray_tmp[0].Trim()),float.Parse(_strArray_tmp[1].Trim()),0);
			}
			set_mapObject_NPC(_strArray[_startNumTmp].Trim(),_vTemp);
		}
	}
	
	// Set Map Object
	private void set_mapObject_map(string spriteName,string strX, string strY)
	{
		int i = 0;
		int j = 0;
		string atlasPath = string.Empty;
		UISprite _tmpSprite;
		Vector3 localPosition = Vector3.zero;		// 화면상 배치 코그니트 위치
		localPosition.x = float.Parse(strX.Trim());
		// File coordinates grow downward; NGUI y grows upward, so y is negated and shifted 80
		// down: (100,40) becomes (100,-120). The player, key and door use the same conversion.
		localPosition.y = -float.Parse(strY.Trim()) - 80f;
		
		// Stages 1 to 4 use atlas_map_1, 5 to 8 use atlas_map_2, and so on.
		atlasPath = "Atlases/atlas_map_" + (((m_playMapNumber-1)/4) + 1);
		
		_tmpSprite = GameObject.Find ("Sprite_map").gameObject.GetComponent<UISprite>();
		_tmpSprite.atlas = Resources.Load (atlasPath, typeof(UIAtlas)) as UIAtlas;
		_tmpSprite.spriteName = spriteName;
		_tmpSprite.MakePixelPerfect();
		_tmpSprite.pivot = UIWidget.Pivot.TopLeft;
		_tmpSprite.depth = 0;
		_tmpSprite.transform.localPosition = localPosition;
		
		Texture2D _texture = (Texture2D)Resources.Load("Images/"+spriteName);
		
		// GetPixel counts rows from the bottom, so row j is stored at 479-j to make row 0 of
		// g_mapInfo the top of the map.
		for(i=0; i<480; i++)
		{
			for(j=0; j<480; j++)
			{
				Color _tmpColor = _texture.GetPixel(i,j);
				if(_tmpColor.r == 0 && _tmpColor.g == 0 && _tmpColor.b == 0)
				{
					COMMONDATA.g_mapInfo[i,479-j] = 0;
				}
				else
				{
					COMMONDATA.g_mapInfo[i,479-j] = 1;
				}
			}
		}
	}
	
	// Set Player Object
	private void set_mapObject_player(string spriteName,string strX, string strY)
	{
		int i = 0;
		int j = 0;
		
		Vector3 localPosition = Vector3.zero;		// 화면상 배치 코그니트 위치
		localPosition.x = float.Parse(strX.Trim());
		localPosition.y = -float.Parse(strY.Trim()) - 80f;
		
		// The player is spawned under the same Panel as the map, so its local position uses the
		// same coordinates as the map sprite.
		GameObject _obj = NGUITools.AddChild(GameObject.Find ("Panel"), Resources.Load("Prefabs/Prefab_player") as GameObject);
		
		_obj.transform.localPosition = localPosition;
		_obj.GetComponent<Script_Player>().setPos(localPosition);
		
		// Player Object Point 생성
		Texture2D _texture = (Texture2D)Resources.Load("Images/player");
		
		for(i=0; i<20; i++)
		{
			for(j=0; j<20; j++)
			{
				Color _tmpColor = _texture.GetPixel(i,j);
				
				COMMONDATA.g_playerInfo[i,19-j] = 1;					// 현재 0 or NOT 0 은 중요하지 않고 verify 할때 0이면 벽이다.
			}
		}
	}
	
	// Set Key Object
	private void set_mapObject_key(string spriteName,string strX, string strY)
	{
		Vector3 localPosition = Vector3.zero;		// 화면상 배치 코그니트 위치
		localPosition.x = float.Parse(strX.Trim());
		localPosition.y = -float.Parse(strY.Trim()) - 80f;

		GameObject _obj = NGUITools.AddChild(GameObject.Find ("Panel"), Resources.Load("Prefabs/Prefab_key") as GameObject);
		
		_obj.transform.localPosition = localPosition;
	}
	
	// Set Door Object
	private void set_mapObject_door(string spriteName,string strX, string strY)
	{
		Vector3 localPosition = Vector3.zero;		// 화면상 배치 코그니트 위치
		localPosition.x = float.Parse(strX.Trim());
		localPosition.y = -float.Parse(strY.Trim()) - 80f;
		
		GameObject _obj = NGUITools.AddChild(GameObject.Find ("Panel"), Resources.Load("Prefabs/Prefab_exit") as GameObject);
		
		_obj.transform.localPosition = localPosition;
	}
	
	// Set NPC Object
	private void set_mapObject_NPC(string npcType,Vector3[] movePosition)
	{
		int _npcTypeNum = int.Parse(npcType);
		Vector3 localPosition = Vector3.zero;		// 화면상 배치 코그니트 위치
		string resourcesPath = string.Empty;
		
		// Type 7 loads Prefab_npc_07 and type 12 loads Prefab_npc_12.
		if(_npcTypeNum < 10)
		{
			resourcesPath = "Prefabs/Prefab_npc_0" + _npcTypeNum;
		}
		else
		{
			resourcesPath = "Prefabs/Prefab_npc_" + _npcTypeNum;
		}
		localPosition.x = movePosition[0].x;
		// Only the spawn point is converted to NGUI coordinates here; the path passed to init
		// keeps the raw file coordinates.
		localPosition.y = -movePosition[0].y - 80f;
		
		GameObject _obj = NGUITools.AddChild(GameObject.Find ("Panel"), Resources.Load(resourcesPath) as GameObject);
		_obj.transform.localPosition = localPosition;
		
		_obj.GetComponent<Script_NPC>().init(movePosition);
	}

	// Sound Playing
	private void PlaySound(AudioClip soundClip)
	{
		// The clip plays only when g_soundState is 1.
		if(COMMONDATA.g_soundState == 1)
		{
			audio.PlayOneShot(soundClip);
		}
	}
}
