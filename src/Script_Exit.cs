using UnityEngine;

public class Script_Exit : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	public void reSet ()
	{
		gameObject.GetComponent<UISprite> ().spriteName = "door_01";
	}
}
