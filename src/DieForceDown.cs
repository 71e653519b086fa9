/*
 * Pushes a die downward each frame until it first touches BoardCollider, and pushes it apart from
 * any other d6 along the contact normal. Once grounded it is never reset.
 */
using UnityEngine;

public class DieForceDown : MonoBehaviour
{
    public float deltaForce = 3.0f;
    bool isGrounded = false;
    // Update is called once per frame
    void Update()
    {
        if (!isGrounded)
        {
            this.rigidbody.AddForce(Vector3.down * deltaForce);
        }
    }

    void OnCollisionStay(Collision other)
    {
        string otherName = other.gameObject.name;
        if (otherName == "d6")
        {
            ContactPoint c = other.contacts[0];
            this.rigidbody.AddForce(deltaForce * c.normal);
        }
        else if (otherName == "BoardCollider")
        {
            isGrounded = true;
        }
    }
}
