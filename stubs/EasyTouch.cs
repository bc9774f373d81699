// Stand-in for EasyTouch: the drag event, and a gesture made of the finger's move on the screen.
using System;
using UnityEngine;

public class Gesture
{
	public Vector2 swipeVector;

	// Degrees, 0 to the right and counter-clockwise, from -180 to 180.
	public float GetSwipeOrDragAngle()
	{
		return (float)(Math.Atan2(swipeVector.y, swipeVector.x) * 180 / Math.PI);
	}
}

public class EasyTouch
{
	public delegate void DragHandler(Gesture gesture);
	public static event DragHandler On_Drag;

	// For the host: a finger dragged dx, dy pixels on the screen.
	public static void RaiseDrag(float dx, float dy)
	{
		if (On_Drag != null) On_Drag(new Gesture { swipeVector = new Vector2(dx, dy) });
	}
}
