using UnityEngine;

/// <summary>
/// Attaching this script to an orthographic camera to achieve viewport rects that follow transforms.
/// This script is useful if you have a fixed-layout screen that must always match a specific set
/// of screen contents. For example, having two playing fields each with their own sub-score, timer,
/// and power-up buttons that must always remain within the playfield's rectangle.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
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
			// Both corners are projected through the source camera, so the viewport follows the
			// transforms as they move.
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Pixels are divided by screen size to give the 0–1 viewport units Rect uses. Y starts
			// at the bottom, so bottomRight supplies the rect's y. Example: tl.x 100 on a
			// 1000-pixel screen gives x 0.1.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Example: fullSize 1 and a rect half the screen high give orthographic size 0.5.
			float size = (fullSize * rect.height);

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
