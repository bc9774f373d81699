// Stand-in for NGUI: the widgets and the call that the game uses, holding their values.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public int width;
	public int height;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UIPanel : MonoBehaviour
{
	public float width;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
