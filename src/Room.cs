/*
 * On start, puts the assigned texture on this object's renderer material when both exist.
 */
using UnityEngine;

public class Room : MonoBehaviour
{
    public Texture2D tex;

    void Start()
    {
        if (tex != null && renderer != null)
            renderer.material.mainTexture = tex;
    }


}
