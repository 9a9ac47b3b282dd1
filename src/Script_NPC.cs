/*
 * Moves an object along the list of positions given to init, advancing one position every second
 * FixedUpdate call and wrapping to the start, while COMMONDATA.g_onContinue and g_onPause are both
 * false.
 */
using UnityEngine;

public class Script_NPC : MonoBehaviour
{	
	private int
		_maxFrame;
	private Vector3[]
		_movePosition;
	private int
		_curFrame;

	// Use this for initialization
	void Start ()
	{
		_frameRate = 0;
	}

	private int
		_frameRate;

	// Update is called once per frame
	void FixedUpdate ()
	{	
		if (_frameRate == 0) {
			MoveProc ();
			_frameRate = 1;
		} else
			_frameRate = 0;
	}

	public void MoveProc ()
	{
		Vector3
			vMove = Vector3.zero;

		if (!COMMONDATA.g_onContinue && !COMMONDATA.g_onPause) {
			_curFrame++;

			if (_curFrame == _maxFrame)
				_curFrame = 0;

			vMove = _movePosition [_curFrame];
			// A stored (100, 50) is placed at local (100, -130).
			vMove.y = -vMove.y - 80;
			gameObject.transform.localPosition = vMove;
		}
	}

	public void init (Vector3[]	movePosition)
	{
		StopAllCoroutines ();
		_movePosition = movePosition;
		_maxFrame = _movePosition.Length;
		_curFrame = 0;
	}

	public void reSet ()
	{
		_curFrame = 0;
	}
}
