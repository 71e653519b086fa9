using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
    [Fact]
    public void IntroBallLandsFlashGivesWayAndMenuSlidesIn()
    {
        Start();
        // the menu's one-second slide starts once, so it is in place 6.7 s in
        Run("wait 6.7");
        Assert.Equal(Find("UIMenu").transform.position, Find("MenuPanel").transform.position);
        Run("wait 3.3");

        Find("BackDrop");
        Assert.Null(GameObject.Find("Flash"));
        Assert.Equal(Find("UIMenu").transform.position, Find("MenuPanel").transform.position);
        Assert.Contains("sound: ballBounce", Lines);
    }
}
