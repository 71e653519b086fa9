/*
 * When its checkbox turns on, sends the target a SetCheckBoxResponse message carrying this
 * object's name. Turning it off sends nothing.
 */
using UnityEngine;

public class CheckBoxController : MonoBehaviour
{
    public Transform target;

    void OnActivate(bool isActive)
    {
        if (target == null)
        {
            Debug.Log("Target transform not assigned for " + name);
            return;
        }
        if (isActive)
        {
            target.SendMessage("SetCheckBoxResponse", name);
        }
    }
}
