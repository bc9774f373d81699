using UnityEngine;

public class ScoreUpdate : MonoBehaviour {
		
	// Update is called once per frame
	void Update () {
		
		// Shows the live static score every frame.
		GetComponent<UILabel>().text = GameManager.points.ToString();
		
	}
}
