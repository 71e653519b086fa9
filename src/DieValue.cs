/*
 * Holds a die's current value and shows it on the UISprite of the same object. UpdateDieValue
 * stores the value, tints the sprite white or gray depending on whether the first die is selected,
 * and then picks the sprite named for that face.
 */
using UnityEngine;

public class DieValue : MonoBehaviour
{
    int dieValue = 0;

    public int DVal
    {
        get { return dieValue; }
    }

    public void ChangeColor()
    {
        GetComponent<UISprite>().color = Color.white;
    }

    public void UpdateDieValue(int aValue, bool firstDieSelected)
    {
        dieValue = aValue;
        if (firstDieSelected)
        {
            GetComponent<UISprite>().color = Color.white;
        }
        else
        {
            GetComponent<UISprite>().color = Color.gray;
        }

        // Zero always ends gray, overriding the tint above. Values outside 0 to 6 keep the old
        // sprite name, but the value and the tint are still applied.
        switch (dieValue)
        {
            case 0:
                GetComponent<UISprite>().spriteName = "Zero";
                GetComponent<UISprite>().color = Color.gray;
                break;
            case 1:
                GetComponent<UISprite>().spriteName = "One";
                break;
            case 2:
                GetComponent<UISprite>().spriteName = "Two";
                break;
            case 3:
                GetComponent<UISprite>().spriteName = "Three";
                break;
            case 4:
                GetComponent<UISprite>().spriteName = "Four";
                break;
            case 5:
                GetComponent<UISprite>().spriteName = "Five";
                break;
            case 6:
                GetComponent<UISprite>().spriteName = "Six";
                break;
            default:
                break;
        }
    }
}
