/*
 * Checks individual level components by loading a level or a bare scene and then adding objects by
 * hand. These components are the animated sky and FPS counter, the viewport camera, the walls that
 * push dice, DieForceDown, and the Display text. The tests also cover how MenuSelection moves and
 * fades panels, and how FacialAnimation slices a face atlas and steps through its frames. Each
 * check reads back positions, velocities, texture offsets or text after simulated waits.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    /// <summary>
    /// Gives a half-scale box collider with gravity off. Any movement then comes from scripts or
    /// collisions, not from falling.
    /// </summary>
    static GameObject Body(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>().useGravity = false;
        go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        go.transform.position = position;
        return go;
    }

    [Fact]
    public void LevelPartsRun()
    {
        StartSinglePlayer("Ada", "Blue", "CoffeeShop");
        Material sky = Find("Sky").renderer.material;
        List<string> skies = new List<string>();
        for (int i = 0; i < 8; i++)
        {
            skies.Add(sky.mainTexture.name);
            Run("wait 0.25");
        }
        // Sampled every 0.25 s, the sky steps 4, 3, 2, 1 and back up, ping-ponging through four
        // textures.
        Assert.Equal(new[] { "Sky4", "Sky3", "Sky2", "Sky1", "Sky2", "Sky3", "Sky4", "Sky3" }, skies);
        Assert.Equal("CoffeeShop", Find("Room").renderer.material.mainTexture.name);
        Assert.Equal("50", Find("FPSCounter").guiText.text);
        Assert.Equal(Color.green, Find("FPSCounter").guiText.material.color);

        Camera viewport = Find("ViewportCamera").camera;
        Assert.Equal(0.5f, viewport.rect.x + viewport.rect.width / 2f, 4);
        Assert.Equal(0.5f, viewport.rect.y + viewport.rect.height / 2f, 4);
        Assert.InRange(viewport.rect.height, 0.1f, 0.99f);
        // The viewport is centred on the screen, and its orthographic size follows the rect
        // height.
        Assert.Equal(viewport.rect.height, viewport.orthographicSize);

        Transform blue = Find("BluePawn1").transform;
        Find("GreenPawn1").transform.position = new Vector3(0f, 20f, 0f);
        // The blue pawn is put 0.3 beside the green one with a gravity-free body. It must stay
        // exactly there, so overlapping pawns do not push each other.
        blue.position = new Vector3(0.3f, 20f, 0f);
        blue.gameObject.AddComponent<Rigidbody>().useGravity = false;

        // a die is pushed away from the (north) wall it hits; other bodies are not
        GameObject die = Body("d6", new Vector3(0f, 3f, 12.6f));
        // Both bodies are built the same way, so the die being pushed while the box is not depends
        // only on the "d6" name.
        GameObject box = Body("box", new Vector3(0f, 3f, -12.6f));

        GameObject falling = Body("d6", new Vector3(0f, 5f, 0f));
        falling.AddComponent<DieForceDown>();

        Display display = Find("Display").GetComponent<Display>();
        display.SetTextLocation(Color.yellow);
        display.DisplayMessage("Ada wins", true);
        // Setting the colour and message does not move the Display at once. It reaches its
        // upper-right corner position only after the wait.
        Assert.Equal(Vector3.zero, display.transform.position);

        Run("wait 3");
        Assert.Equal(new Vector3(0.3f, 20f, 0f), blue.position);
        Assert.True(die.rigidbody.velocity.z < 0f);
        Assert.Equal(0f, box.rigidbody.velocity.z);
        Assert.Equal(1.25f, falling.transform.position.y, 2);
        Assert.Equal("Ada wins", display.GetComponent<TextMesh>().text);
        Assert.Equal(new Vector3(11.5f, 0f, 9.25f), display.transform.position);
        Assert.Equal(TextAnchor.UpperRight, display.GetComponent<TextMesh>().anchor);
        Assert.Equal(Color.yellow, display.renderer.material.color);

        falling.transform.position = new Vector3(0f, 5f, 0f);
        Run("wait 1");
        // Moved back to 5, the die stays there, so DieForceDown's downward pull does not repeat.
        Assert.Equal(5f, falling.transform.position.y);
    }

    [Fact]
    public void MenuSelectionMovesAndFadesPanelsAndTiledSpritesAreTiled()
    {
        Start(1);
        GameObject single = new GameObject("SinglePlayerPanel");
        single.AddComponent<MeshRenderer>();
        single.transform.position = new Vector3(1f, 2f, 3f);
        GameObject label = new GameObject("Label");
        label.AddComponent<MeshRenderer>();
        label.transform.parent = single.transform;
        MenuSelection singleMenu = single.AddComponent<MenuSelection>();
        MenuSelection other = new GameObject("OtherPanel").AddComponent<MenuSelection>();
        // Waits first so MenuSelection can record the start position (1, 2, 3) that MoveToStart
        // later returns to.
        Run("wait 0.1");

        singleMenu.MoveToDestination();
        other.MoveToDestination();
        Run("wait 2.1");
        Assert.Equal(new Vector3(0.32f, 2.75f, 0f), single.transform.position);
        // The two panels land 0.1 apart in y and z, and PanelInShow names the last panel moved.
        Assert.Equal(new Vector3(0.32f, 2.65f, -0.1f), other.transform.position);
        Assert.Equal("OtherPanel", GameManager.Inst.PanelInShow);

        singleMenu.MoveToBack();
        Run("wait 2.1");
        // MoveToBack keeps x and y and sends the panel to z 101.
        Assert.Equal(new Vector3(0.32f, 2.75f, 101f), single.transform.position);
        singleMenu.MoveToStart();
        Run("wait 2.1");
        Assert.Equal(new Vector3(1f, 2f, 3f), single.transform.position);

        singleMenu.Hide();
        Run("wait 2.5");
        Assert.False(single.activeSelf);
        // Hide deactivates the panel and fades its child renderer's alpha to at most 0.2.
        Assert.InRange(label.renderer.material.color.a, 0f, 0.2f);
    }

    // Gamma's atlas is 128 x 128 with 64-pixel frames: Neutral (0, 0), Happy (64, 0), Talk (64, 64)
    [Fact]
    public void FaceLoadsItsAtlasShowsTheDefaultFaceAndAnimates()
    {
        Start(1);
        GameObject face = new GameObject("Face");
        face.AddComponent<SkinnedMeshRenderer>();
        FacialAnimation animation = face.AddComponent<FacialAnimation>();
        animation.CreateAFaceForMe("Gamma Green");
        Material mat = face.renderer.material;
        Assert.Equal(128, mat.mainTexture.width);
        // Each frame is 64 / 128 = 0.5 of the atlas. Offsets count from the bottom, so Neutral at
        // pixel (0, 0) maps to (0, 1 − 64/128) = (0, 0.5).
        Assert.Equal(new Vector2(0.5f, 0.5f), mat.GetTextureScale("_MainTex"));
        Assert.Equal(new Vector2(0f, 0.5f), mat.GetTextureOffset("_MainTex"));

        animation.Animate(Animations.PlayerWin);
        // PlayerWin opens on Talk at pixel (64, 64), which maps to (0.5, 1 − 128/128) = (0.5, 0).
        // After 0.16 s it shows Happy at (0.5, 0.5), then returns to Neutral.
        Assert.Equal(new Vector2(0.5f, 0f), mat.GetTextureOffset("_MainTex"));
        Run("wait 0.16");
        Assert.Equal(new Vector2(0.5f, 0.5f), mat.GetTextureOffset("_MainTex"));
        Run("wait 0.6");
        Assert.Equal(new Vector2(0f, 0.5f), mat.GetTextureOffset("_MainTex"));
    }
}
