/*
 * Shows the PlayerPrefs integer under the key named by wichInt on this object's UILabel. It
 * rereads the value every frame, and a missing key shows as 0.
 */
using UnityEngine;

public class ScoreStart : MonoBehaviour {
	
	public string wichInt;
	
	// Use this for initialization
	void Start () {
		int myInt = PlayerPrefs.GetInt(wichInt);
		
		GetComponent<UILabel>().text = myInt.ToString();
	}
	void Update() {
		int myInt = PlayerPrefs.GetInt(wichInt);
		
		GetComponent<UILabel>().text = myInt.ToString();
	}
}
