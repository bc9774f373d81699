using UnityEngine;

public class Play : MonoBehaviour {
		
	// Occurs when the script is clicked with the mouse (or a finger goes down *and* up over the trigger collider).
	void OnClick () {
		// The first room is one of all four directions, chosen at random.
		GameManager.Instance.RandomScene();
	}
	
}
