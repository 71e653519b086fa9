using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
    [Fact]
    public void IntroBallLandsFlashGivesWayAndMenuSlidesIn()
    {
        Start();
        // Ten seconds covers the ball, the flash and the menu slide.
        Run("wait 10");

        Find("BackDrop");
        Assert.Null(GameObject.Find("Flash"));
        Assert.Equal(Find("UIMenu").transform.position, Find("MenuPanel").transform.position);
        Assert.Contains("sound: ballBounce", Lines);
    }
}
