/*
 * Handles a two-button popup: button 0 declines, clearing g_onPopup and g_onContinue and
 * destroying the popup, and button 1 clears g_onPopup, requests a product purchase and destroys
 * the popup. A button acts only when press and release both land on it; press shows its pressed
 * sprite and records m_selectIndex, sliding off restores the normal sprite, and every release
 * resets the index to 0.
 */
using UnityEngine;

public class PopupContinue : MonoBehaviour
{
	private Rect[]
		m_rect;
	
	/// <summary>
	/// 0 when nothing is pressed, 1 for button 0 and 2 for button 1.
	/// </summary>
	private int
		m_selectIndex;
	
	// Use this for initialization
	void Start ()
	{
		// Button rectangles are offset by the popup's local position, with y negated because NGUI
		// local y grows upward while the rectangles grow downward, then scaled to screen pixels.
		Vector2 prefabPos = new Vector2 (transform.localPosition.x, -transform.localPosition.y);

		m_rect = new Rect[2];
		m_rect [0] = new Rect ((42.0f + prefabPos.x) * COMMONDATA.g_scale_x, (168.0f + prefabPos.y) * COMMONDATA.g_scale_y, 82.0f * COMMONDATA.g_scale_x, 64 * COMMONDATA.g_scale_y);
		m_rect [1] = new Rect ((224.0f + prefabPos.x) * COMMONDATA.g_scale_x, (168.0f + prefabPos.y) * COMMONDATA.g_scale_y, 82.0f * COMMONDATA.g_scale_x, 64 * COMMONDATA.g_scale_y);
		m_selectIndex = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		touchProc ();
	}

	void touchProc ()
	{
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
		tempPos.y = Screen.height - tempPos.y;
		if (m_rect[0].Contains (tempPos)) {
			m_selectIndex = 1;
			GameObject.FindGameObjectWithTag ("tag_btnNo").GetComponent<UISprite> ().spriteName = "pop_btn_0004";
		} else if (m_rect[1].Contains (tempPos)) {
			m_selectIndex = 2;
			GameObject.FindGameObjectWithTag ("tag_btnYes").GetComponent<UISprite> ().spriteName = "pop_btn_0003";
		}
	}

	/// <summary>
	/// Acting needs m_selectIndex set by the matching press, so a press that starts outside a
	/// button and ends on it does nothing.
	/// </summary>
	void touchProc_release (Vector2 releasePos, int touchID)
	{	
		Vector2 tempPos = releasePos;
		tempPos.y = Screen.height - tempPos.y;
		
		if (m_rect [0].Contains (tempPos)) {
			if (m_selectIndex == 1) {
				GameObject.FindGameObjectWithTag ("tag_btnNo").GetComponent<UISprite> ().spriteName = "pop_btn_0002";
				Destroy (gameObject);
				COMMONDATA.g_onPopup = false;
				COMMONDATA.g_onContinue = false;
			}
		} else if (m_rect [1].Contains (tempPos)) {
			if (m_selectIndex == 2) {
				GameObject.FindGameObjectWithTag ("tag_btnYes").GetComponent<UISprite> ().spriteName = "pop_btn_0001";
				COMMONDATA.g_onPopup = false;
				GoogleIAB.purchaseProduct ("continue_1_1000");
			Destroy (GameObject.Find("Prefab_continuePopup(Clone)").gameObject);
			}
		}
		m_selectIndex = 0;
	}
	
	void touchProc_move (Vector2 movePos, int touchID)
	{
		Vector2 tempPos = movePos;
		tempPos.y = Screen.height - tempPos.y;
		
		if (m_selectIndex == 1) {
			if (!m_rect [0].Contains (tempPos))
				GameObject.FindGameObjectWithTag ("tag_btnNo").GetComponent<UISprite> ().spriteName = "pop_btn_0002";
		} else if (m_selectIndex == 2) {
			if (!m_rect [1].Contains (tempPos)) {
				GameObject.FindGameObjectWithTag ("tag_btnYes").GetComponent<UISprite> ().spriteName = "pop_btn_0001";
				m_selectIndex = 0;
			}
		}
	}
}
