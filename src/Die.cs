using UnityEngine;

/// <summary>
/// Base of a die. While its rigidbody moves the die is rolling; once it sleeps, value is the side
/// whose HitVector points most nearly up.
/// </summary>
public class Die : MonoBehaviour
{
    public int value;
    public bool rolling = true;

    /// <summary>
    /// Local direction out of the given side; subclasses map their sides.
    /// </summary>
    protected virtual Vector3 HitVector(int side)
    {
        return Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // A push wakes the rigidbody, and the die rolls again.
        rolling = !rigidbody.IsSleeping();
        if (!rolling)
        {
            value = SideUp();
        }
    }

    private int SideUp()
    {
        int side = 1;
        float best = float.MinValue;
        for (int i = 1; i <= 6; i++)
        {
            float up = Vector3.Dot(transform.TransformDirection(HitVector(i)), Vector3.up);
            if (up > best)
            {
                best = up;
                side = i;
            }
        }
        return side;
    }
}
