using UnityEngine;

/// <summary>
/// A burst of guts; it removes itself after lifeTime seconds.
/// </summary>
public class Puff : MonoBehaviour {
	public float lifeTime = 0.5f;
	
	void Start () {
		Destroy(gameObject, lifeTime);
	}
}
