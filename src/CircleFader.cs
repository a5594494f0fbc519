/*
 * Runs the fade and expanding or shrinking circle transitions between scenes. FadeToScene stores
 * its choices in static flags so they survive the scene load. Awake in the next scene reads
 * circleIntoFollowingScene and picks either a black fade-in or a circle-in. Update then runs one
 * phase per frame in a fixed priority: delay, fade in, circle in, fade out, circle out. Only the
 * outgoing phases call SwitchScene, which loads nextScene. The incoming phases deactivate the
 * object once they finish.
 */
using UnityEngine;


public class CircleFader : MonoBehaviour
{

	public Sprite black;
	public Sprite[] circleSprites;
	/// <summary>
	/// Starts true so the first scene fades in from black. Awake overwrites it on every later load.
	/// </summary>
	protected static bool fadingIntoScene = true;

	protected static float fadeDuration = 0.3f;
	protected static string nextScene = string.Empty;

	protected float fadeCounter;
	protected static bool fadingOutOfScene;
	protected static bool circleIntoFollowingScene;
	protected static bool circleIntoScene;
	protected static bool circleOutOfScene;
	protected float scale = 0.5f;
	protected float delay;
	protected Transform heroTransform;

	/// <summary>
	/// Holds the most recently awoken fader; FadeToScene only drives visuals through it.
	/// </summary>
	protected static CircleFader instance;



	void Awake()
	{
		// Turns the static request left by the previous scene into this scene's entry mode: a
		// circle-in or a black fade-in.
		circleIntoScene = circleIntoFollowingScene;
		fadingIntoScene = !circleIntoFollowingScene;
		instance = this;


		if (fadingIntoScene)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			foreach (Sprite s in circleSprites)
			{
				s.gameObject.SetActive(false);
			}
		}
		else if (circleIntoScene)
		{
			black.gameObject.SetActive(false);
			transform.localScale = new Vector3(scale, scale, scale);
		}

	}
	

	void Start()
	{
		GameObject hero = GameObject.Find("Hero");

		if (hero != null)
		{
			heroTransform = hero.transform;
			transform.position = new Vector3(heroTransform.position.x, heroTransform.position.y, -80f);
		}
		else
		{
			transform.position = new Vector3(0f, 0f, -80);
		}


		if (fadingIntoScene)
		{
			this.black.SetColor(new Color(0f, 0f, 0f, 1f));
		}
		else if (circleIntoScene)
		{
		}


	}


	/// <summary>
	/// If no instance exists, only the static flags and scene name are stored, so no transition
	/// plays and no scene loads.
	/// </summary>
	public static void FadeToScene(string nextSceneName, bool circleOutFromScene, bool circleIntoNextScene, float duration, float delay)
	{
		circleIntoFollowingScene = circleIntoNextScene;
		fadingOutOfScene = !circleOutFromScene;
		circleOutOfScene = circleOutFromScene; 

		Debug.Log("Fade to scene " + nextSceneName + "  circleOutOfScene "  + circleOutOfScene + "   " + circleIntoScene);
		fadeDuration = duration;
		nextScene = nextSceneName;
		if ( instance != null) {
			instance.delay = delay;
			instance.gameObject.SetActive(true);
			instance.fadeCounter = 0f;
			foreach (Sprite s in instance.circleSprites)
			{
				s.gameObject.SetActive(circleOutFromScene);
			}

			if (circleOutOfScene)
			{
				GameObject hero = GameObject.Find("Hero");
				
				if (hero != null)
				{
					instance.heroTransform = hero.transform;
					instance.transform.position = new Vector3(instance.heroTransform.position.x, instance.heroTransform.position.y + 0.3f, -80f);
				}
				else
				{
					instance.transform.position = new Vector3(0f, 0f, -80);
				}
				// The object is shown at scale 15 but shrinks from 13, so it jumps smaller on the
				// first Update.
				instance.transform.localScale = new Vector3(15f, 15f, 15f);
				instance.scale = 13f;
			}
			
			instance.black.gameObject.SetActive(!circleOutFromScene);
		}
	}
	


	
	
	// Update is called once per frame
	void Update()
	{

		// The delay is checked first, so it holds back every phase; FadeToScene sets it on the
		// instance.
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
		}
		else if (fadingIntoScene)
		{
			fadeCounter += Time.deltaTime;
			if (fadeCounter > fadeDuration)
			{
				fadingIntoScene = false;
				gameObject.SetActive(false);
			}
			// Alpha falls linearly, so with duration 0.3 and counter 0.15 it is 0.5.
			this.black.SetColor(new Color(0f, 0f, 0f, 1f - fadeCounter / fadeDuration));
		}
		else if (circleIntoScene)
		{
			black.gameObject.SetActive(false);
			// Scale grows by a factor of e² per second, so it goes from 0.5 past 15 in about 1.7
			// seconds.
			scale += scale * 2f * Time.deltaTime;

			transform.localScale = new Vector3(scale, scale, scale);

			if (heroTransform != null)
			{
				transform.position = new Vector3(heroTransform.position.x, heroTransform.position.y + 0.3f, -80f);
			}
			
			if (scale > 15f)
			{
				circleIntoScene = false;
				gameObject.SetActive(false);
			}
			
		}
		else if (fadingOutOfScene)
		{
			// The fade-out reuses fadeCounter, which FadeToScene reset to zero.
			fadeCounter += Time.deltaTime;
			if (fadeCounter > fadeDuration)
			{
				fadingOutOfScene = false;
				SwitchScene();
			}
			
			transform.position = Vector3.zero;
			this.black.SetColor(new Color(0f, 0f, 0f, fadeCounter / fadeDuration));
		}

		else if (circleOutOfScene)
		{
			// Shrinks faster than exponential because of the +1 term, so it reaches 0.333 in
			// finite time.
			scale -= (1f + scale) * Time.deltaTime * 2f;

			if (heroTransform != null)
			{
				transform.position = new Vector3(heroTransform.position.x, heroTransform.position.y + 0.3f, -80f);
			}
			
			if (scale < 0.666f)
			{
				// Black ramps from 0 at scale 0.666 to 1 at 0.333, so at scale 0.5 the alpha is
				// 0.5.
				float alpha = (0.666f - scale) / 0.333f;
				black.gameObject.SetActive(true);
				black.SetColor(new Color(0, 0, 0, alpha));
			}
			// SwitchScene is called each frame until the load takes effect, and the scale is no
			// longer applied.
			if (scale <= 0.333f)
			{
				SwitchScene();
			}
			else {
				transform.localScale = new Vector3(scale, scale, scale);
			}
		
		}
		
	}
	
	
	protected void SwitchScene()
	{
		Debug.Log("Switch to scene " + nextScene);
		Application.LoadLevel(nextScene);
	}
}
