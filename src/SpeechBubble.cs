using UnityEngine;

/// <summary>
/// The bubble a jostled person shouts; it removes itself after lifeTime seconds.
/// </summary>
public class SpeechBubble : MonoBehaviour {
	public float lifeTime = 1.5f;
	
	void Start () {
		Destroy(gameObject, lifeTime);
	}
}
