/*
 * Widens this UISprite to the width of the "UI Root" panel at start and keeps its height.
 */
using UnityEngine;

public class TopWidth : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		UIPanel root = GameObject.Find("UI Root").GetComponent<UIPanel>();
		int h = GetComponent<UISprite>().height;
		GetComponent<UISprite>().SetDimensions ( (int) root.width,h );
	}
}
