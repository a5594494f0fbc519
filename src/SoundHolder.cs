using UnityEngine;

/// <summary>
/// The clips a character plays; Sound picks one of an array at random.
/// </summary>
public class SoundHolder : MonoBehaviour {
	public AudioClip[] footStepsSounds;
	public AudioClip[] attackSounds;
	public AudioClip[] punchHitSounds;
	public AudioClip[] defendSounds;
	public AudioClip[] deathSounds;
	public AudioClip[] effortSounds;
	public AudioClip[] explodeSounds;
}
