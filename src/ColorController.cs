/*
 * Cross-fades the camera's color lookup between preset textures. Each Go method makes the current
 * blend target the base lookup and the chosen preset the new blend target. It then resets the
 * blend to zero, and Update eases it toward one.
 */
using UnityEngine;

public class ColorController : MonoBehaviour
{
	public Texture normalColors;
	public Texture redColors;
	public Texture desaturatedColors;

	protected static ColorController instance;
	protected float targetBlendM;
	protected AmplifyColorEffect colorEffect;
	// Use this for initialization

	void Awake()
	{
		instance = this;
		AmplifyColorEffect[] cameraEffects;
		cameraEffects = GetComponents<AmplifyColorEffect>();
		// Uses the second AmplifyColorEffect on this object, so there must be at least two.
		colorEffect = cameraEffects[1];
	}


	void Start()
	{	
	}


	public static void GoNormal()
	{
		instance.colorEffect.BlendAmount = 0f;
		instance.targetBlendM = 1f;
		instance.colorEffect.LutTexture = instance.colorEffect.LutBlendTexture;
		// Casting with as gives null if the assigned texture is not a Texture2D.
		instance.colorEffect.LutBlendTexture = instance.normalColors as Texture2D;
	}

	public static void GoRed()
	{
		instance.colorEffect.BlendAmount = 0f;
		instance.targetBlendM = 1f;
		instance.colorEffect.LutTexture = instance.colorEffect.LutBlendTexture;
		instance.colorEffect.LutBlendTexture = instance.redColors as Texture2D;
	}

	public static void GoGrey()
	{
		instance.colorEffect.BlendAmount = 0f;
		instance.targetBlendM = 1f;
		instance.colorEffect.LutTexture = instance.colorEffect.LutBlendTexture;
		instance.colorEffect.LutBlendTexture = instance.desaturatedColors as Texture2D;
	}
	

	// Update is called once per frame
	void Update()
	{
		// Each frame closes a deltaTime fraction of the remaining gap, about 63% after one second.
		colorEffect.BlendAmount = Mathf.Lerp(colorEffect.BlendAmount, targetBlendM, Time.deltaTime);
	}
}
