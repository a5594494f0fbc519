// Stand-in for the asset-store colour-grading camera effect (not that package): nothing is drawn;
// the effect keeps its look-up textures, its mask and how far it blends from one LUT to the other.
using UnityEngine;

public class AmplifyColorBase : MonoBehaviour
{
	public Texture LutTexture;
	public Texture LutBlendTexture;
	public Texture MaskTexture;
	public float BlendAmount;
}
