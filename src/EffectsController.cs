/*
 * Spawns visual effects at world positions through static methods that use prefabs on a single
 * instance. Awake stores that instance, so the methods need an awakened EffectsController in the
 * scene.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour {

	public ParticleEmitter bloodParticles;
	public DistortionGrow blobRed;
	public Puff verticalGutsPrefab;
	public Puff horizontalGutsPrefab;
	public SpeechBubble speechBubblePrefab;
	protected static EffectsController instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static void CreateSpeechBubble(Character character)
	{
		// The bubble is parented to the character, so it follows the character at a fixed local
		// offset.
		SpeechBubble sb = Instantiate(instance.speechBubblePrefab, new Vector3(character.x, character.y, 0.0f), Quaternion.identity) as SpeechBubble;
		sb.transform.parent = character.transform;
		sb.transform.localPosition = new Vector3(0.05f, 1.13f, -2f);
	}
	
	public static void CreateRedBlob(float x, float y)
	{
		Instantiate(instance.blobRed, new Vector3(x, y, 0f), Quaternion.identity);
	}
	
	public static void EmitBlood(float x, float y, float radius, float elevation, int count, float xI, float yI, float force)
	{
		for(int i = 0; i < count; i ++)
		{
			Vector2 r = Random.insideUnitCircle;
			// Each particle is scattered within radius of the point, raised by elevation, and
			// given a z equal to y. Its velocity is the impulse plus a random spread scaled by
			// force.
			instance.bloodParticles.Emit(new Vector3(x + r.x * radius, y + r.y * radius + elevation, y), 
			                   new Vector3(xI + r.x * force, yI + r.y * force, 0.0f), 
			                   0.02f + Random.value * 0.05f, 
			                   1.5f, 
			                   Color.white);
		}
	}
	
	public static void ExplodeGutsVertical(float x, float y)
	{
		// Two copies are spawned. The second is flipped vertically and placed one unit lower on z.
		Instantiate(instance.verticalGutsPrefab, new Vector3(x, y + 0.2f, y), Quaternion.identity);
		Puff p = Instantiate(instance.verticalGutsPrefab, new Vector3(x, y + 0.2f, y-1), Quaternion.identity) as Puff;
		p.transform.localScale = new Vector3(1.0f, -1.0f, 1.0f);
	}
	
	public static void ExplodeGutsHorizontal(int direction, float x, float y)
	{
		Puff p = Instantiate(instance.horizontalGutsPrefab, new Vector3(x, y + 0.2f, y), Quaternion.identity) as Puff;
		// A negative direction mirrors the puff horizontally.
		if(direction < 0)
			p.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
	}
}
