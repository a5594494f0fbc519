// Stand-in for the asset-store sprite package the game draws its characters with (not that
// package): a sprite keeps the lower-left pixel of the sheet cell it shows and its colour.
// src/TextureAnim.cs and src/PackedSpriteMirror.cs are the package's files that the game kept.
using UnityEngine;

public class Sprite : MonoBehaviour
{
	/// <summary>
	/// The size of one sheet cell in pixels.
	/// </summary>
	public Vector2 pixelDimensions;
	public Vector2 lowerLeftPixel;
	public Color color = Color.white;

	public void SetLowerLeftPixel(float x, float y)
	{
		lowerLeftPixel = new Vector2(x, y);
	}

	public void SetColor(Color c)
	{
		color = c;
	}
}

public class SpriteBaseMirror
{
}

public class UVAnimation
{
	public enum ANIM_END_ACTION
	{
	}
}
