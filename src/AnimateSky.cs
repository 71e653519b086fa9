/*
 * Cycles the sky material's main texture through the skys array every half second, going first to
 * last and back again, in a coroutine that Start launches once.
 */
using UnityEngine;
using System.Collections;

public class AnimateSky : MonoBehaviour {

    public Texture2D[] skys;
    Material mat;

	void Start () {

        //Get the material of the gameobject's renderer
        mat = gameObject.GetComponent<MeshRenderer>().material;

        if (mat == null)
        {
            Debug.Log("Material not found for sky");
        }

        // The coroutine starts only when there is at least one texture and a material was found.
        if (skys.Length != 0 && mat != null)
        {
            StartCoroutine(TwinkleStar());
        }
	}

    IEnumerator TwinkleStar()
    {
        bool forward = true;
        int count = 0;
        
        while (true)
        {
            mat.SetTexture("_MainTex", skys[count]);

            // With a single texture the index stays 0, so the same texture is simply reapplied.
            if (skys.Length > 1)
            {
                if (forward)
                {
                    count++;

                    // The direction flips right after stepping, so with three textures the
                    // sequence shown is 0,1,2,1,0,1, and each end appears once per cycle.
                    if (count == skys.Length - 1)
                    {
                        forward = false;
                    }
                }
                else
                {
                    count--;

                    if (count == 0)
                    {
                        forward = true;
                    }
                }
            }

            yield return new WaitForSeconds(.5f );
        }
    }
}
