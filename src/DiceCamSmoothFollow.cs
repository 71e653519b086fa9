/*
 * Points the camera at the two rolled dice for camTime seconds after ActivateDiceCam, then hands
 * control back to the main camera through CameraManager. While the dice are in view, LateUpdate
 * moves the target transform to a point beside their midpoint and spins it. On every frame it
 * damps the camera's yaw and height toward the target, sets the camera distance behind it and
 * looks at it. If two tagged dice are not yet present, activation is retried each second.
 */
using UnityEngine;
using System.Collections;

public class DiceCamSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float dieViewHeight = 15;
    public float dieViewDistance = 17;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float rotateSpeed = 10;
    public float distScaleAdjust = 0.01f;
    public float camTime = 5;
    /// <summary>
    /// Time.time at which the dice view ends.
    /// </summary>
    private float lookAtDiceTime;
    private GameObject[] dice = new GameObject[0];
    private bool enable;
    /// <summary>
    /// The target saved at activation, restored when the dice view ends.
    /// </summary>
    Transform DefaultTarget;

    public void ActivateDiceCam()
    {
        dice = GameObject.FindGameObjectsWithTag("Die");
        // Activation still proceeds below; each retry resets the timer.
        if (dice.Length != 2)
        {
            StartCoroutine(WaitAndActivate());
        }
        enable = true;

        Vector3 v = transform.position;
        DefaultTarget = target;
        // The camera snaps to the target's height before damping starts.
        v.y = target.position.y;
        transform.position = v;
        lookAtDiceTime = Time.time + camTime;
    }

    IEnumerator WaitAndActivate()
    {
        yield return new WaitForSeconds(1);
        ActivateDiceCam();
    }

    void LateUpdate()
    {
        if (!enable || !target)
        {
            return;
        }
        float dist = 0;

        if (dice.Length == 2 && Time.time < lookAtDiceTime)
        {
            if (dice[0] == null || dice[1] == null)
            {
                return;
            }
            Vector3 v1v2 = dice[0].transform.position - dice[1].transform.position;
            // Crossing with up gives a horizontal vector at right angles to the line between the
            // dice, so the target sits to one side of their midpoint.
            Vector3 perpendicularV1V2 = Vector3.Cross(v1v2, Vector3.up);
            Vector3 lookAtPoint = (dice[0].transform.position + dice[1].transform.position) * 0.5f;

            dist = Vector3.Distance(dice[0].transform.position, dice[1].transform.position);

            // Dice 4 units apart with distScaleAdjust 0.01 offset the target by 0.04.
            target.position = lookAtPoint + perpendicularV1V2.normalized * dist * distScaleAdjust;
            target.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
        }
        else
        {
            // When time runs out, or when there are not exactly two dice, the dice view ends, but
            // this frame still positions the camera.
            enable = false;
            GameObject.Find("Cameras").GetComponent<CameraManager>().ActivateCamera("main", this.transform, false);
            target = DefaultTarget;
        }

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        if (Time.time < lookAtDiceTime)
        {
            distance = dieViewDistance;
            // With dieViewDistance 17 and the dice 2 apart, the wanted height is 14 + 17 × 0.5 × 2
            // = 31. The distance field keeps the value 17 after the view ends.
            wantedHeight = 14.0f + (dieViewDistance * 0.5f * dist);
        }
        else
        {
            wantedHeight = target.position.y + height;
        }

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Height never drops below 1.75.
        if (currentHeight < 1.75f)
        {
            currentHeight = 1.75f;
        }
        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Steps back along the damped yaw's forward direction by distance.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        Vector3 t = transform.position;
        t.y = currentHeight;
        transform.position = t;

        // Always look at the target	

        transform.LookAt(target);

    }
}
