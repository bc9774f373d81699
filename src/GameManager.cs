/*
 * Keeps the score in a static field that outlives scene loads, sets the compactor animation speed
 * from that score when each scene wakes, and moves between the four direction scenes. NextScene
 * adds a point, stores it under "Last" and loads a random direction other than the current one.
 * Restart records a new "Best" before returning to the start scene and zeroing the score.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager Instance {
		get {
			if (myInstance == null) {
				myInstance = FindObjectOfType (typeof(GameManager)) as GameManager;
			}
			
			return myInstance;
		}
	}
	private static GameManager myInstance;
	public static bool canMove = true;
	public GameObject compactor;
	public static int points = 0;
		
	private string[] scenes = new string[4]{"left","right","up","down"};
	private float minimunTime = 0.8f;
	private float defaultTime = 3.0f;
	private float endTime = 3.0f;

	void Awake () {

		// Below 90 points the time falls by 0.1 per point from 3.0 and is floored at 0.8: 10
		// points gives 2.0, and 25 would give 0.5, which is raised to 0.8. From 90 on, each later
		// threshold overrides the earlier ones.
		if(points<90){
			endTime = defaultTime-(points*0.1f);
			if(endTime<minimunTime) endTime = minimunTime;
		} 
		if(points>=90) endTime = 0.75f;
		if(points>=150) endTime = 0.70f;		
		if(points>=300) endTime = 0.65f;		
		if(points>=500) endTime = 0.6f;		
		if(points>=600) endTime = 0.55f;	
		if(points>=700) endTime = 0.5f;
		if(points>=750) endTime = 0.4f;
		if(points>=800) endTime = 0.3f;
		if(points>=850) endTime = 0.2f;
		if(points>=900) endTime = 0.1f;
		
		// Speed is the reciprocal of endTime, so an endTime of 0.5 plays the compactor animation
		// twice as fast.
		if(compactor!=null) compactor.GetComponent<Animator>().speed = 1/endTime;

	}

	// Use this for initialization
	void Start () {
		myInstance = this;
	}
	
	public void Restart(){
		int lastBestValue = PlayerPrefs.GetInt("Best");
		if(points>lastBestValue) PlayerPrefs.SetInt("Best",points);
		
		Application.LoadLevel("start");
		points = 0;
	}
	
	public void RandomScene(){				
			// The integer Range excludes its upper bound, so r is 0 to 3 and can pick any of the
			// four scenes.
			int r = Random.Range(0,4);			
			string lvl = scenes[r];
			Application.LoadLevel (lvl);
	}
	
	public void NextScene(){
		points++;
	    PlayerPrefs.SetInt("Last",points);
		
		string[] newScenes = new string[3];
		// Leaving out the current scene means the same scene never loads twice in a row.
		switch(Application.loadedLevelName){
		case("left"):
			newScenes = new string[3]{"right","up","down"};
			break;
		case("right"):
			newScenes = new string[3]{"left","up","down"};
			break;
		case("up"):
			newScenes = new string[3]{"right","left","down"};
			break;
		case("down"):
			newScenes = new string[3]{"right","up","left"};
			break;
		}
			
		int r = Random.Range(0,3);				
		string lvl = newScenes[r];
		
		Application.LoadLevel (lvl);
	}
	
}
