using UnityEngine;

/// <summary>
/// A blob that grows by growSpeed per second while it lives and removes itself after lifeTime
/// seconds.
/// </summary>
public class DistortionGrow : MonoBehaviour {
	public float lifeTime = 0.3f;
	public float growSpeed = 4f;
	
	void Start () {
		Destroy(gameObject, lifeTime);
	}
	
	// Update is called once per frame
	void Update () {
		float grow = growSpeed * Time.deltaTime;
		transform.localScale = transform.localScale + new Vector3(grow, grow, 0f);
	}
}
