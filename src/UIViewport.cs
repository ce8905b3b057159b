using UnityEngine;

/// <summary>
/// Simple script that ensures that the camera's viewport always fits within the specified rectangle.
/// Just like Viewport Area, but without the NativeControl script.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose viewport is to be adjusted. If none is specified, main camera will be used.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Target that will define the viewing area for the camera. If none is specified, the UIRoot's bounds will be used instead.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Target that will define the viewing area for the camera.
	/// </summary>

	public Transform bottomRight;

	// Full orthographic size for the UIRoot
	public float fullSize = 1f;

	// Cached value
	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// topLeft must sit left of and above bottomRight on screen, or the rect gets a negative
		// width or height.
		if (topLeft != null && bottomRight != null)
		{
			// Upper left corner in device coordinates
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);

			// Lower right corner in device coordinates
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Convert the device coordinates into viewport coordinates as used on cameras
			Rect rc = new Rect(v0.x / Screen.width, v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

			// Orthographic size follows the viewport's height fraction, e.g. fullSize 1 with a
			// rect half the screen tall gives 0.5, so world units per pixel stay the same.
			float orthoScale = fullSize * rc.height;

			// Writes happen only when a value differs, so unchanged frames leave the camera alone.
			if (rc != mCam.rect) mCam.rect = rc;
			if (mCam.orthographicSize != orthoScale) mCam.orthographicSize = orthoScale;
		}
	}
}
