// Stand-in for the tween helper the menus and intro use (MoveTo, ColorTo): written from the game's calls.
using UnityEngine;

/// <summary>
/// Easing curves; only the ones the game uses.
/// </summary>
public enum EaseType { easeInSine, easeInExpo }

public static class Tween
{
    /// <summary>
    /// Moves go's world position to position over time seconds (scaled time), starting after delay,
    /// eased. A new call replaces the running move.
    /// </summary>
    public static void MoveTo(this GameObject go, Vector3 position, float time, float delay, EaseType easeType)
    {
        TweenMove m = go.GetComponent<TweenMove>();
        if (m == null)
        {
            m = go.AddComponent<TweenMove>();
        }
        m.Begin(position, time, delay, easeType);
    }

    /// <summary>
    /// Fades go's renderer material colour to color over time seconds, starting after delay.
    /// Without a renderer nothing happens.
    /// </summary>
    public static void ColorTo(this GameObject go, Color color, float time, float delay)
    {
        if (go.renderer == null)
        {
            return;
        }
        TweenColor c = go.GetComponent<TweenColor>();
        if (c == null)
        {
            c = go.AddComponent<TweenColor>();
        }
        c.Begin(color, time, delay);
    }

    internal static float Ease(EaseType ease, float t)
    {
        if (ease == EaseType.easeInSine)
            return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
        return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
    }

    /// <summary>
    /// Progress 0..1 of a tween begun at start, or -1 while still in its delay.
    /// </summary>
    internal static float Progress(float start, float delay, float time)
    {
        float elapsed = Time.time - start - delay;
        if (elapsed < 0f)
        {
            return -1f;
        }
        return time > 0f ? Mathf.Min(elapsed / time, 1f) : 1f;
    }
}

/// <summary>
/// Drives one MoveTo.
/// </summary>
internal class TweenMove : MonoBehaviour
{
    Vector3 from, to;
    float start, time, delay;
    EaseType ease;
    bool moving;

    internal void Begin(Vector3 position, float time, float delay, EaseType ease)
    {
        to = position;
        this.time = time;
        this.delay = delay;
        this.ease = ease;
        start = Time.time;
        moving = false;
        enabled = true;
    }

    void Update()
    {
        float t = Tween.Progress(start, delay, time);
        if (t < 0f)
        {
            return;
        }
        if (!moving)
        {
            from = transform.position;
            moving = true;
        }
        transform.position = Vector3.Lerp(from, to, Tween.Ease(ease, t));
        if (t >= 1f)
        {
            enabled = false;
        }
    }
}

/// <summary>
/// Drives one ColorTo.
/// </summary>
internal class TweenColor : MonoBehaviour
{
    Color from, to;
    float start, time, delay;
    bool fading;

    internal void Begin(Color color, float time, float delay)
    {
        to = color;
        this.time = time;
        this.delay = delay;
        start = Time.time;
        fading = false;
        enabled = true;
    }

    void Update()
    {
        float t = Tween.Progress(start, delay, time);
        if (t < 0f || renderer == null)
        {
            return;
        }
        if (!fading)
        {
            from = renderer.material.color;
            fading = true;
        }
        renderer.material.color = Color.Lerp(from, to, t);
        if (t >= 1f)
        {
            enabled = false;
        }
    }
}
