using UnityEngine;

/// <summary>
/// One frame of a sprite-sheet atlas as read from its TexturePacker data.
/// </summary>
public class TextureInfo
{
    public Rect frame;
    public UVRect uvRect;
    public Rect spriteSourceSize;
    public Vector2 sourceSize;
    public bool trimmed;
    public bool rotated;
}
