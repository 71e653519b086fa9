// Stand-in for the NGUI widgets the menus use: written from the game's calls, not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text label; the text is all the game reads or writes.
/// </summary>
public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

/// <summary>
/// A sprite from an atlas, named by spriteName and tinted by color.
/// </summary>
public class UISprite : MonoBehaviour
{
    public enum Type { Simple, Tiled }

    public string spriteName;
    public Color color = Color.white;

    public virtual Type type { get { return Type.Simple; } }
}

/// <summary>
/// A sprite drawn in nine slices.
/// </summary>
public class UISlicedSprite : UISprite { }

/// <summary>
/// A tick box. A change of isChecked sends OnActivate(bool) to its own object; a tap on the box
/// (OnClick) toggles it; startsChecked is applied in Start.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public bool startsChecked;

    bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (mChecked == value)
            {
                return;
            }
            mChecked = value;
            gameObject.SendMessage("OnActivate", value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Start()
    {
        isChecked = startsChecked;
    }

    void OnClick()
    {
        isChecked = !isChecked;
    }
}

/// <summary>
/// A drop-down list. A change of selection sends OnSelectionChange(string) to eventReceiver.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public GameObject eventReceiver;

    string mSelection;

    public string selection
    {
        get { return mSelection; }
        set
        {
            if (mSelection == value)
            {
                return;
            }
            mSelection = value;
            if (eventReceiver != null)
            {
                eventReceiver.SendMessage("OnSelectionChange", value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

/// <summary>
/// Moves its object's localPosition from `from` to `to` over duration seconds of unscaled time.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    float startTime;

    /// <summary>
    /// Starts moving go from where it is to pos, reusing the TweenPosition already on go.
    /// </summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }
        tp.from = go.transform.localPosition;
        tp.to = pos;
        tp.duration = duration;
        tp.startTime = Time.realtimeSinceStartup;
        tp.enabled = true;
        return tp;
    }

    void Update()
    {
        float t = duration > 0f ? (Time.realtimeSinceStartup - startTime) / duration : 1f;
        if (t >= 1f)
        {
            transform.localPosition = to;
            enabled = false;
            return;
        }
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}
