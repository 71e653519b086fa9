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
            // The force is the contact point's world position times 50. For example, a contact at
            // (1,0,2) gives a force of (50,0,100).
            other.rigidbody.AddForce(50 * cp.point);
        }
    }
}
