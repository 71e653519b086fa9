/*
 * Plays frame-by-frame facial animations on a SkinnedMeshRenderer by moving the material's texture
 * scale and offset across a packed atlas. CreateAFaceForMe must run first. It asks Utility for the
 * owner's data name, loads a Texture and a JSON TextAsset under that same Resources name, parses
 * every atlas frame into a name-keyed table and shows the owner's default face. Animate then asks
 * Utility for the frame names of an Animations value, maps them to UV rectangles and plays them
 * once before returning to the default face.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Animation requests passed to Animate. Utility maps each one, together with the owner, to a list
/// of frame names.
/// </summary>
public enum Animations
{
    ShowTheDice,
    ChooseDice,
    ThrowTheDice,
    ShowTheMoves,
    CannotMove,
    MovingTile,
    GettingBlocker,
    NewHighScore,
    AboutHighScore,
    AboutHighScore2,
    PlayerWin,
    PlayerLost,
    GameOver
}

public class FacialAnimation : MonoBehaviour
{
    /// <summary>
    /// Seconds each frame stays on screen in Play.
    /// </summary>
    private float frameTime = 0.15f;
    private string animDataFileName;
    Dictionary<string, TextureInfo> textureDetails;
    Utility ut;
    Material mat;
    string owner;
    /// <summary>
    /// The face restored after every animation. It stays a default-constructed UVRect if the
    /// owner's default face is missing from the atlas.
    /// </summary>
    UVRect defaultFrame = new UVRect();

    void Awake()
    {
        ut = ScriptableObject.CreateInstance(typeof(Utility)) as Utility;
    }

    public void CreateAFaceForMe(string me)
    {
        owner = me;
        animDataFileName = ut.GetAnimationDataFileName(owner);

        // An empty name stops setup before mat and textureDetails are set, and both SetFace and
        // Animate use them.
        if (animDataFileName == string.Empty)
        {
            Debug.Log("Data file name not found for " + owner);
            return;
        }
        
        Texture faceTex = Resources.Load(animDataFileName, typeof(Texture)) as Texture;

        mat = gameObject.GetComponent<SkinnedMeshRenderer>().material;
        if (faceTex != null)
        {
            mat.SetTexture("_MainTex", faceTex);
        }
        else
        {
            Debug.Log("Texture for facial animation not found");
            return;
        }


        // The atlas pixel size is passed so each UVRect is built from a frame's pixel rectangle
        // and the full texture size.
        Vector2 textureSize = new Vector2(faceTex.width, faceTex.height);
        // Generate a dictionary of textures.
        textureDetails = LoadTexturesFromTexturepackerJSon(animDataFileName, textureSize);

        string defaultFace = ut.GetDefaultFace(owner);
        if (textureDetails.ContainsKey(defaultFace))
        {
            defaultFrame = textureDetails[defaultFace].uvRect;
            SetFace(defaultFrame);
        }
        else
        {
            Debug.Log("Default face " + defaultFace + " not found in texture");
        }
    }

    /// <summary>
    /// Expects a "frames" object keyed by frame name. Each frame needs "frame" and
    /// "spriteSourceSize" with x, y, w, h, plus "sourceSize" with w, h, and boolean "trimmed" and
    /// "rotated" values. Numbers are read through ToString and int.Parse, so fractional values
    /// throw. A missing file returns an empty table.
    /// </summary>
    private static Dictionary<string, TextureInfo> LoadTexturesFromTexturepackerJSon(string fileName, Vector2 textureSize)
    {
        Dictionary<string, TextureInfo> details = new Dictionary<string, TextureInfo>();

        TextAsset dataFile = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        if (dataFile == null)
        {
            Debug.LogError("Could not find data file in Resources folder: " + fileName);
            return details;
        }
        Hashtable result = dataFile.text.hashtableFromJson();
        IDictionary frames = result["frames"] as IDictionary;

        foreach (DictionaryEntry entry in frames)
        {
            IDictionary frame = (entry.Value as IDictionary)["frame"] as IDictionary;
            int frameX = int.Parse(frame["x"].ToString());
            int frameY = int.Parse(frame["y"].ToString());
            int frameW = int.Parse(frame["w"].ToString());
            int frameH = int.Parse(frame["h"].ToString());

            IDictionary spriteSize = (entry.Value as IDictionary)["spriteSourceSize"] as IDictionary;
            int spriteX = int.Parse(spriteSize["x"].ToString());
            int spriteY = int.Parse(spriteSize["y"].ToString());
            int spriteW = int.Parse(spriteSize["w"].ToString());
            int spriteH = int.Parse(spriteSize["h"].ToString());

            IDictionary sourceSize = (entry.Value as IDictionary)["sourceSize"] as IDictionary;
            int sourceW = int.Parse(sourceSize["w"].ToString());
            int sourceH = int.Parse(sourceSize["h"].ToString());

            bool trimmed = (bool)((entry.Value as IDictionary)["trimmed"]);
            bool rotated = (bool)((entry.Value as IDictionary)["rotated"]);

            TextureInfo ti = new TextureInfo();
            ti.frame = new Rect(frameX, frameY, frameW, frameH);
            ti.uvRect = new UVRect(frameX, frameY, frameW, frameH, textureSize);
            ti.spriteSourceSize = new Rect(spriteX, spriteY, spriteW, spriteH);
            ti.sourceSize = new Vector2(sourceW, sourceH);
            ti.trimmed = trimmed;
            ti.rotated = rotated;
            details.Add(entry.Key.ToString(), ti);
        }
        Resources.UnloadUnusedAssets();

        dataFile = null;
        return details;
    }


    public void SetFace(UVRect frame)
    {
        mat.SetTextureScale("_MainTex", frame.scale);
        mat.SetTextureOffset("_MainTex", frame.offset);
    }

    /// <summary>
    /// Frame names missing from the atlas are logged and leave their slot unset. Play still starts
    /// whenever Utility returned at least one name.
    /// </summary>
    public void Animate(Animations animName)
    {
        string[] anim = ut.GetAnimationsFor(animName, owner);

        UVRect[] animation = new UVRect[anim.Length];
        for (int i = 0; i < anim.Length; i++)
        {
            if (textureDetails.ContainsKey(anim[i]))
            {
                animation[i] = textureDetails[anim[i]].uvRect;
            }
            else
            {
                Debug.Log("Animation data not found for " + anim[i]);
            }
        }

        if (animation.Length > 0)
        {
            StartCoroutine(Play(animation));
        }
    }

    /// <summary>
    /// Shows each frame for frameTime in a single pass. For example, 4 frames hold the face for 4 ×
    /// 0.15 = 0.6 s before SetFace(defaultFrame) restores it.
    /// </summary>
    private IEnumerator Play(UVRect[] anims)
    {
        int currentFrame = 0;
        int totalframes = anims.Length;
        bool playing = true;
        while (playing)
        {
            mat.SetTextureScale("_MainTex", anims[currentFrame].scale);
            mat.SetTextureOffset("_MainTex", anims[currentFrame].offset);
            currentFrame++;
            if (currentFrame == totalframes)
            {
                currentFrame = 0;
                playing = false;
            }
            yield return new WaitForSeconds(frameTime);
        }
        SetFace(defaultFrame);
    }

}
