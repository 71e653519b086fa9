using UnityEngine;

/// <summary>
/// Shows the average frame rate every updateInterval seconds. It is green above 30, yellow above 10
/// and red otherwise.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class FPSCounter : MonoBehaviour
{
    public float updateInterval = 0.5F;
    public bool show = true;
    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames draw over the interval
    float timeleft; // Left time for current interval
    // Use this for initialization
    void Start()
    {
        if (!guiText)
        {
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        // While timeScale is 0 the counter freezes.
        if (show && Time.timeScale != 0)
        {
            timeleft -= Time.deltaTime;
            // Averages per-frame rates scaled by timeScale. Frames of 0.02 s and 0.04 s at scale 1
            // give (50 + 25) / 2 = 37.5, shown as 37.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
            // Interval ended - update GUI text and start new interval
            if (Time.timeScale != 0 && timeleft <= 0.0)
            {
                float fps = accum / frames;
                int i = (int)fps;
                guiText.text = System.String.Format("{0}", i);
                if (fps > 30)
                    guiText.material.color = Color.green;
                else if (fps > 10)
                    guiText.material.color = Color.yellow;
                else
                    guiText.material.color = Color.red;
                timeleft = updateInterval;
                accum = 0.0F;
                frames = 0;
            }
        }
    }
}
