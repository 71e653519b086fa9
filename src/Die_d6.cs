/*
 * Gives the base Die a mapping from each d6 face to a local direction and plays impact sounds when
 * a die hits another die or the board.
 */
using UnityEngine;

public class Die_d6 : Die
{
    public AudioClip dieTouchDie;
    public AudioClip dieTouchBoard;

    private Utility ut;
    // Use this for initialization
    void Start()
    {
        ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
        Physics.gravity = new Vector3(0.0f, -0.981f, 0.0f);
    }

    /// <summary>
    /// Opposite faces get opposite axes (1/6, 2/5, 3/4); any other side returns zero.
    /// </summary>
    protected override Vector3 HitVector(int side)
    {
        switch (side)
        {
            case 1:
                return new Vector3(0.0f, 0.0f, 1.0f);
            case 2:
                return new Vector3(0.0f, -1.0f, 0.0f);
            case 3:
                return new Vector3(-1.0f, 0.0f, 0.0f);
            case 4:
                return new Vector3(1.0f, 0.0f, 0.0f);
            case 5:
                return new Vector3(0.0f, 1.0f, 0.0f);
            case 6:
                return new Vector3(0.0f, 0.0f, -1.0f);
            default:
                return Vector3.zero;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        Vector3 pos = collision.contacts[0].point;
        float impactMagnitude = collision.relativeVelocity.magnitude;
        if (collision.collider.name == "d6" && dieTouchDie != null)
        {
            // Above 1.3 the dice are treated as stacked and play dieTouchDie at full volume.
            // Otherwise the board sound plays, scaled by impact speed.
            float y = this.transform.position.y;
            if (y > 1.3f && GameManager.Inst.SoundOn)
            {
                // its a stack
                ut.PlayAudioClip(dieTouchDie, pos, 1.0f);
            }
            else if (GameManager.Inst.SoundOn)
            {
                ut.PlayAudioClip(dieTouchBoard, pos, impactMagnitude);
            }
        }
        else if (collision.collider.name == "BoardCollider" && GameManager.Inst.SoundOn)
        {
            ut.PlayAudioClip(dieTouchBoard, pos, impactMagnitude);
        }
    }
}
