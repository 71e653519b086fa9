using UnityEngine;

/// <summary>
/// Attaching this script to a camera will automatically keep its viewport rectangle at the specified transforms.
///
/// Height is used as an anchor, so resizing the window will keep the top left at the specified location, zoom or crop the view,
/// but never change its own relative dimensions to the top left.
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

	void Start () { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so bottomRight gives the rect's y. Example: on an 800x600
			// screen, tl (100,500) and br (300,200) give (0.125, 0.33, 0.25, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// The size follows the viewport's height fraction, so half height with fullSize 1
			// gives 0.5.
			float scale = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != scale) mCam.orthographicSize = scale;
		}
	}
}
