using UnityEngine;

/// <summary>
/// Pixel rectangle converted to texture offset and scale.
/// </summary>
public struct UVRect
{
	// You can compute the values in texturePack (Photoshop or windows paint should be able to do that)
	// x == offset x, y== offset y, width == how wide, height == how tall
	public UVRect (int x, int y, int width, int height, Vector2 textureSize)
	{
		// Pixel y counts from the top, UV y from the bottom. With y 0 and height 64 on a 256-tall
		// texture, offset.y is 0.75.
		offset = new Vector2 (x / textureSize.x, 1 - (y + height) / textureSize.y);
		scale = new Vector2 (width / textureSize.x, height / textureSize.y);
	}
	
	public Vector2 offset;
	public Vector2 scale;
}
