/*
 * Counts start-ups of its scene in the PlayerPrefs "plays" key and shows loveit from the 21st
 * start-up on.
 */
using UnityEngine;

public class RateControl : MonoBehaviour {
	
	public GameObject loveit;
	
	// Use this for initialization
	void Start () {
		int plays = PlayerPrefs.GetInt("plays");
		plays++;
		if(plays>20) NGUITools.SetActive(loveit,true);
		PlayerPrefs.SetInt("plays",plays);
	}
}
