using UnityEngine;

/// <summary>
/// Switches between the main camera and the dice camera, and zooms the main camera. While the dice
/// camera shows, the main camera is off, so Camera.main is null and the players wait.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public Camera mainCamera;
    public Camera diceCamera;
    /// <summary>
    /// Share of its distance to the point the zoomed main camera keeps.
    /// </summary>
    public float zoomFactor = 0.5f;

    private bool zoomed;
    private Vector3 mainPosition;
    private Quaternion mainRotation;

    /// <summary>
    /// "dice" turns the main camera off and the dice camera on; "main" does the reverse.
    /// </summary>
    public void ActivateCamera(string cam, Transform t, bool b)
    {
        if (cam == "dice")
        {
            mainCamera.gameObject.SetActive(false);
            diceCamera.gameObject.SetActive(true);
            diceCamera.GetComponent<DiceCamSmoothFollow>().ActivateDiceCam();
        }
        else if (cam == "main")
        {
            diceCamera.gameObject.SetActive(false);
            mainCamera.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Zooming in brings the main camera closer to the point, looking at it from above; zooming out
    /// puts it back where it was.
    /// </summary>
    public void ZoomMainCamera(bool zoomIn, Vector3 point)
    {
        Transform cam = mainCamera.transform;
        if (zoomIn)
        {
            if (!zoomed)
            {
                mainPosition = cam.position;
                mainRotation = cam.rotation;
                zoomed = true;
            }
            cam.position = point + (mainPosition - point) * zoomFactor;
            cam.LookAt(point);
        }
        else if (zoomed)
        {
            cam.position = mainPosition;
            cam.rotation = mainRotation;
            zoomed = false;
        }
    }
}
