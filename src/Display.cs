/*
 * Shows turn text in the board corner that matches a player colour, and can briefly move a message
 * to the origin before it returns there.
 */
using UnityEngine;
using System.Collections;

public class Display : MonoBehaviour
{
    private Color defaultColor;

    private Vector3 location;

    // Use this for initialization
    void Start()
    {
        // Orange: red 1, green 140/255, blue 0.
        defaultColor = new Color(1, 140 / 255.0f, 0);
        this.renderer.material.color = defaultColor;
        this.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        this.transform.localScale = new Vector3(1.0f, 100.0f, 0.0f);
        location = Vector3.zero;
    }

    public void SetTextLocation(Color color)
    {
        location = Vector3.zero;

        // An unmatched colour leaves location at zero and the anchor unchanged.
        if (color == Color.red)
        {
            location = new Vector3(-11.5f, 0.0f, -9.65f);
            this.transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperLeft;

        }
        else if (color == Color.blue)
        {
            location = new Vector3(-11.5f, 0.0f, 9.25f);
            this.transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperLeft;
        }
        else if (color == Color.yellow)
        {
            location = new Vector3(11.5f, 0.0f, 9.25f);
            this.transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;
        }
        else if (color == Color.green)
        {
            location = new Vector3(11.5f, 0.0f, -9.65f);
            this.transform.GetComponent<TextMesh>().anchor = TextAnchor.UpperRight;
        }
        this.transform.localScale = new Vector3(0.25f, 0.25f, 0.0f);
        this.transform.position = location;
        this.renderer.material.color = color;
    }

    public void DisplayMessage(string message, bool changeLocation)
    {
        if (changeLocation)
        {
            this.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
            // Location is read when the coroutine resumes, so a SetTextLocation call within the 5
            // seconds decides where the text returns.
            StartCoroutine(ReturnToOriginalLocation());
        }

        (this.transform.GetComponent<TextMesh>()).text = message;
    }

    IEnumerator ReturnToOriginalLocation()
    {
        yield return new WaitForSeconds(5);
        this.transform.position = location;
    }
}
