using UnityEngine;

public class RenderTextureFullSize : MonoBehaviour {

	protected int screenWidth;
	protected int screenHeight;
	
	public Transform anplifyColorsTransform; 	// attach the game object on which the Amplify Script lives here
	void Start () 
	{
		AmplifyColorEffect[] ace = anplifyColorsTransform.GetComponents<AmplifyColorEffect>();
		for(int i = 0; i < ace.Length; i++)
		{
			// Only effects that already have a mask get the camera's render texture; effects
			// without one are left untouched.
			if(ace[i].MaskTexture != null)
			{
				ace[i].BlendAmount = 1.0F;
				
				// store our screen size
				screenWidth = Screen.width;
				screenHeight= Screen.height;
		
				camera.enabled = true; // while this is enabled our render texture will be updated
		
				// create a new render texture
				camera.targetTexture = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
				camera.targetTexture.name = "Test";
				Debug.Log("camera.targetTexture " + camera.targetTexture.width + "  " +
							camera.targetTexture.height);
				ace[i].MaskTexture = camera.targetTexture;
				Debug.Log("Resize ");
			}
		}
	}
	
	void Update () 
	{
		// This runs every frame, but the stored size only changes when the window is resized.
		if((Screen.width != screenWidth) || (Screen.height != screenHeight))
		{
			// store our screen size
			screenWidth = Screen.width;
			screenHeight= Screen.height;
		
			// create a new render texture for the camera and the masks on the old one, and release the old one
			RenderTexture myRenderTexture = camera.targetTexture;
			if(myRenderTexture != null)
			{
				camera.targetTexture = new RenderTexture(Screen.width, Screen.height, 16);
				AmplifyColorEffect[] ace = anplifyColorsTransform.GetComponents<AmplifyColorEffect>();
				for(int i = 0; i < ace.Length; i++)
				{
					if(ace[i].MaskTexture == myRenderTexture)
						ace[i].MaskTexture = camera.targetTexture;
				}
				myRenderTexture.Release();
			}
		}
	}
}
