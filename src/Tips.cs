using UnityEngine;
using System.Collections;

/// <summary>
/// Shows short notes, such as voice chat news, on this object's label for a few seconds.
/// </summary>
public class Tips : MonoBehaviour
{
    public float showTime = 5.0f;

    /// <summary>
    /// Shows msg and clears it after showTime seconds, unless a newer tip replaced it.
    /// </summary>
    public void ShowTip(string msg)
    {
        UILabel label = GetComponent<UILabel>();
        label.text = msg;
        StartCoroutine(HideTip(label, msg));
    }

    private IEnumerator HideTip(UILabel label, string msg)
    {
        yield return new WaitForSeconds(showTime);
        if (label.text == msg)
        {
            label.text = string.Empty;
        }
    }
}
