/*
 * Each late update projects the two corner transforms through the source camera and sets this
 * camera's viewport to the screen area between them, in 0–1 screen fractions. The orthographic
 * size is fullSize scaled by the rect's height fraction. Start falls back to the main camera when
 * no source camera is assigned.
 */
using UnityEngine;

/// <summary>
/// Fits this camera's viewport to the screen area between two world-space transforms seen by the source camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// A Rect's origin is its bottom-left corner, so y comes from bottomRight. Corners at
			// (100,500) and (300,200) on an 800x600 screen give x 0.125, y 0.333, width 0.25 and
			// height 0.5.
			Rect rect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height
				);

			float size = fullSize * rect.height;
			// The rect and size are assigned only when they change, so the camera isn't rewritten
			// every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
