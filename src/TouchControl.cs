/*
 * Turns EasyTouch drag events into a single player move for each instance. The drag angle picks
 * right, up, left or down, and after that canMove stays false. Subscription follows enable and
 * disable.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
{
	public static TouchControl Instance;
	
	private bool canMove = true;

	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	public void OnEnable()
	{
		EasyTouch.On_Drag += On_Drag;
	}
	
	public void OnDisable()
	{
		EasyTouch.On_Drag -=On_Drag;
	}
		
	// At the drag beginning
	private void On_Drag(Gesture gesture)
	{
		if(canMove)
		{
		
		float ang = gesture.GetSwipeOrDragAngle();
			
		// Angles are in degrees, with 0 mapping to right and 90 to up. Drags at about ±45 and ±135
		// degrees fall into gaps, so they move nothing but still use up the move.
		if(ang>=-44 && ang<=44 ) PlayerManager.Instance.MoveRight();
		else if(ang>=46 && ang<=134 ) PlayerManager.Instance.MoveUp();
		else if(ang>=136 && ang<=180 || ang>=-180 && ang<=-136) PlayerManager.Instance.MoveLeft();
		else if(ang<=-46 && ang>=-134) PlayerManager.Instance.MoveDown();
		
		canMove = false;	
			
		}
		
	}
}
