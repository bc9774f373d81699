/*
 * Drives the player within a direction scene. A swipe calls a Move method, which allows one move
 * per scene, sets the body moving at 20 units, and after 0.3 seconds asks GameManager for the next
 * scene unless the player has hit a wall by then. Hitting the Wall layer stops the body, plays the
 * crush sound once, marks the player dead and reloads the start scene after 0.6 seconds. While
 * dead, FixedUpdate keeps reapplying the saved collision velocity unless a RightDirection trigger
 * was entered.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour
{
	static int instances = 0;
	public static PlayerManager Instance {
		get {			
			if (myInstance == null)
				myInstance = FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
			
			return myInstance;
		}
	}
	private static PlayerManager myInstance = null;
	
	private bool canMove = false;	
	private bool moved = false;
	private bool died = false;
	private bool wrongDirection = false;
	private bool rightDirection = false;
		
	public AudioClip woosh1;
	public AudioClip woosh2;
	public AudioClip woosh3;
	public AudioClip woosh4;
	public AudioClip crush;
	
	private Vector2 oldVelocity;
		
	private Animator anim;
	
	public GameObject compactor;
	
	public string compactDir;
	
	// Use this for initialization
	void Start () {
		
		myInstance = this;		
		// Copied once at Start, so later changes to GameManager.canMove don't reach this scene's
		// player.
		canMove = GameManager.canMove;
		
		anim = GetComponent<Animator>();
		// compactDir names an Animator bool, so each scene picks which compactor animation runs.
		anim.SetBool (compactDir,true);
		
	}
	
	public void MoveRight(){
			// Clearing canMove first turns any further swipe in this scene into a no-op.
			if (canMove){
				canMove = false;
				moved = true;
				anim.SetBool ("vertical",false);
				anim.SetBool ("horizontal",true);
				rigidbody2D.velocity = new Vector2(20,0);
				StartCoroutine(RandomScene());
			}
	}
	
	public void MoveLeft(){
			if (canMove){
				canMove = false;
				moved = true;
				anim.SetBool ("vertical",false);
				anim.SetBool ("horizontal",true);
				rigidbody2D.velocity = new Vector2(-20,0);
				StartCoroutine(RandomScene());
			}
	}
	
	public void MoveUp(){
		if (canMove){
			canMove = false;
			moved = true;
			anim.SetBool ("horizontal",false);
			anim.SetBool ("vertical",true);
			rigidbody2D.velocity = new Vector2(0, 20);
			StartCoroutine(RandomScene());
		}
	}
	
	public void MoveDown(){
			if (canMove){
				canMove = false;
				moved = true;			
				anim.SetBool ("horizontal",false);
				anim.SetBool ("vertical",true);
				rigidbody2D.velocity = new Vector2(0, -20);
				StartCoroutine(RandomScene());	
			}
	}
	
	void PlayWoosh(){
		// The integer bounds exclude 5, so r is 1 to 4 and one case always sets a clip.
		int r = Random.Range(1,5);
		switch(r){
		case (1):
			audio.clip = woosh1;
			break;
		case(2):
			audio.clip = woosh2;
			break;
		case(3):
			audio.clip = woosh3;
			break;
		case(4):
			audio.clip = woosh4;
			break;
		}
		audio.Play();	
	}
	
	IEnumerator RandomScene(){
		PlayWoosh();
		yield return new WaitForSeconds(0.3f);
		// A wall hit during the wait cancels the scene change, leaving Restart to reload the start
		// scene.
		if (!died) GameManager.Instance.NextScene();
	}

	IEnumerator Restart(){
		yield return new WaitForSeconds(0.6f);
		GameManager.Instance.Restart();
	}
	
	void FixedUpdate(){
		if (died) {
			// Reapplies the saved velocity on every physics step after death, so the body keeps
			// moving.
			if (!rightDirection) rigidbody2D.velocity = oldVelocity;
		}
	}

	void OnTriggerEnter2D(Collider2D hit){
		if (hit.gameObject.layer == LayerMask.NameToLayer ("RightDirection")) {
			rightDirection = true;
		}
	}

	void OnCollisionEnter2D(Collision2D hit){	
		
			// Before any move, every collision resets the compactor to normal speed, overriding
			// GameManager's score-based speed.
			if (canMove) compactor.GetComponent<Animator>().speed = 1;

			// Saved on every collision, not only on wall hits, and reused by FixedUpdate after
			// death.
			oldVelocity = hit.relativeVelocity;
			if (hit.gameObject.layer == LayerMask.NameToLayer ("Wall")) {				
				rigidbody2D.velocity = new Vector2 (0, 0);

					// The died guard stops a second wall contact from starting another restart or
					// replaying the crush sound.
					if(!died) { 
					StartCoroutine(Restart());
					audio.clip = crush;
					audio.Play();
					}
					died = true;

				// If the player had already moved, the player's animation doubles in speed and the
				// compactor freezes.
				if (!canMove) {
					anim.speed = 2;
					compactor.GetComponent<Animator>().speed = 0;
				}

				anim.SetBool ("died", died);

			}
		
	}
}
