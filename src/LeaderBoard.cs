using UnityEngine;

public class LeaderBoard : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Occurs when the script is clicked with the mouse (or a finger goes down *and* up over the trigger collider).
	void OnClick () {
	}
}
