using UnityEngine;

/// <summary>
/// Get this camera to draw exactly over the specified UI rectangle. Great for performing split-screen effects in the UI.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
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
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the bottom edge. E.g. 800x600,
			// v0=(100,500), v1=(300,200) gives (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(v0.x / Screen.width,
								 v1.y / Screen.height,
								(v1.x - v0.x) / Screen.width,
								(v0.y - v1.y) / Screen.height);

			// Scaled by the rect's height fraction.
			float size = fullSize * rect.height;

			// Assigned only on change, not every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
