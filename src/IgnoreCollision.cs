using UnityEngine;

/// <summary>
/// Disables physical collisions between this object's collider and every object tagged "Pawn".
/// </summary>
public class IgnoreCollision : MonoBehaviour {
	
	void Start()
	{
		//ignore collision for all pawns with each other
		GameObject[] allPawns = GameObject.FindGameObjectsWithTag("Pawn");
		foreach (GameObject item in allPawns) 
		{
						Collider itemCollider = item.collider;
						// Skips objects without a collider, as well as its own collider.
						if(collider && itemCollider && itemCollider != collider)
								Physics.IgnoreCollision(collider, itemCollider);
		}
	}
}
