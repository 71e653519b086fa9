// reflect.cs -- bounces other game objects away from this object
using UnityEngine;

public class Reflect : MonoBehaviour {
    // when something collides with me, give it a force
    // away from the point of collision that should
    // bounce the object away.            
    void OnCollisionEnter(Collision other)
    {
        // apply collision forces only to the dice
        if (other.gameObject.name == "d6")
        {
            // assume there is only one point of contact
            ContactPoint cp = other.contacts[0];
            // The force is 50 along the contact normal, away from this surface.
            other.rigidbody.AddForce(-50 * cp.normal);
        }
    }
}
