/*
 * Serializable settings for one frame animation: textures, frame rate, loop count and direction,
 * and end action. frameUVs is hidden from the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureAnim {
	public string name;
	
	public int loopCycles = 0;
	
	public bool loopReverse = false;
	
	public UVAnimation.ANIM_END_ACTION onAnimEnd;
	
	public Texture2D[] frames = null;
	
	public float framerate = 15;
	
	[HideInInspector]
	public Rect [] frameUVs;
}
