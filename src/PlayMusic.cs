using UnityEngine;

/// <summary>
/// Background music on this object's AudioSource, following GameManager's music setting.
/// </summary>
public class PlayMusic : MonoBehaviour
{
    void Start()
    {
        if (GameManager.Inst.MusicOn)
        {
            PlayMusicNow(true);
        }
    }

    /// <summary>
    /// Plays the music in a loop, or stops it.
    /// </summary>
    public void PlayMusicNow(bool on)
    {
        if (on)
        {
            audio.loop = true;
            audio.Play();
        }
        else
        {
            audio.Stop();
        }
    }
}
