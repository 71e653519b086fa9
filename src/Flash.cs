using UnityEngine;
using System.Collections;

public class Flash : MonoBehaviour
{
    public GameObject g;

    void Awake()
    {
        if (g != null)
        {
            g.SetActive(false);
        }
        else
        {
            Debug.Log("BackDrop not found");
        }
    }

    public void HideFlash()
    {
        Color fadeToColor = new Color(0f, 0f, 0f, 0f);
        // Fades to transparent black over 2 s after a 0.1 s delay; Hide waits those 2.1 s so the
        // backdrop appears only once the fade ends.
        gameObject.ColorTo(fadeToColor, 2f, 0.1f);

        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(2.1f);

        if (g != null)
        {
            g.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
