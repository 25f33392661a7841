using UnityEngine;

/// <summary>
/// Viewport lets you display different continents of your world as different sections of the screen.
/// Normally arranged in a grid-like pattern, this script projects the parent camera's view to the
/// position and rectangle specified by viewport's transform.
/// 
/// Usually you will create a Viewport camera as a child of your Viewport panel as follows:
/// 
/// Anchor (empty gameobject)
/// - UIViewport (camera)
/// - UIPanel
/// -- Sprite
/// -- UILabel
/// etc.
/// 
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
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
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Rect is normalized to 0..1; y starts at bottomRight because screen y grows upward.
			// E.g. a=(100,500), b=(300,200) on 800x600 gives (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(a.x / Screen.width,
								 b.y / Screen.height,
								(b.x - a.x) / Screen.width,
								(a.y - b.y) / Screen.height);
			// Scales with the rect's height fraction: fullSize 1 and height 0.5 give size 0.5.
			float size = fullSize * rect.height;

			// Assigns only on change.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
