// Stand-in for NGUI: the widgets keep their sprite names and places; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft }
	public Pivot pivot;
	public int depth;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	public void MakePixelPerfect () {}
}

// the atlases are missing art: none is ever loaded
public class UIAtlas : Object {}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		return go;
	}
}
