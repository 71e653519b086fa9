// Stand-in for the banner ad plug-in GameManager starts: written from the game's calls; shows no ads.
using UnityEngine;

public static class AdvertisementHandler
{
    public enum AdvSize { SMART_BANNER }
    public enum AdvOrientation { HORIZONTAL }
    public enum Position { BOTTOM, CENTER_HORIZONTAL }
    public enum AnimationInType { FANCY_FADE_IN }
    public enum AnimationOutType { FADE_OUT }
    public enum LevelOfDebug { LOW }

    static bool told;

    public static void Instantiate(string publisherId, AdvSize size, AdvOrientation orientation,
                                   Position positionOne, Position positionTwo, bool isTesting,
                                   string testDeviceId, AnimationInType animationIn,
                                   AnimationOutType animationOut, LevelOfDebug levelOfDebug)
    {
        Tell();
    }

    public static void EnableAds()
    {
        Tell();
    }

    // Says once per process that no ads are shown.
    static void Tell()
    {
        if (told)
        {
            return;
        }
        told = true;
        Engine.Print("ads: no ads shown (stand-in)");
    }
}
