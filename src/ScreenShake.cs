/*
 * Moves this object's local position each frame by the sum of up to three decaying sine waves:
 * horizontal, vertical, and a two-axis rumble. The static Shake sets each wave's remaining time,
 * phase, rate and amplitude through the instance set in Awake. Update then advances the waves and
 * writes the summed offset, with zOffset as z.
 */
using UnityEngine;

public enum ScreenShakeType {Right, Left, Up, Down, Rumble};
public enum ShakeSize {Small, Default, Large};
	

public class ScreenShake : MonoBehaviour {
	public float zOffset = -200f;
	
	
	protected static float shakeV = 0f;
	protected static float shakeH = 0f;
	protected static float shakeR = 0f;
	
	protected static float shakeVCounter = 0f;
	protected static float shakeHCounter = 0f;
	protected static float shakeRCounter1 = 0f;
	protected static float shakeRCounter2 = 0f;
	
	protected static float shakeVI = 0f;
	protected static float shakeHI = 0f;
	protected static float shakeRI1 = 0f;
	protected static float shakeRI2 = 0f;
	
	protected static float shakeVScale = 0.5f;
	protected static float shakeHScale = 0.5f;
	protected static float shakeRScale = 0.5f;
	
	private float horizontalOffset = 0;
	private float verticalOffset = 0;
	
	private Vector2 rumbleOffset = Vector2.zero;
	
	public float shakeDuration = 0.5f;
	public float shakeDistance = 0.5f;
	public float shakeRumbleDistance = 0.4f;
	
	protected static ScreenShake instance;

	/// <summary>
	/// Left and Down differ from Right and Up only in starting phase. For Rumble, m is both the
	/// duration in seconds and the amplitude multiplier, and each axis starts at a random phase
	/// with a rate between 50 and 95.
	/// </summary>
	public static void Shake(ScreenShakeType type, float m) {
		switch (type) {
		case ScreenShakeType.Right :
			shakeH = instance.shakeDuration;
			shakeHCounter = 0;
			shakeHI = 30;
			shakeHScale = instance.shakeDistance*m;
			break;
		case ScreenShakeType.Left :
			shakeH = instance.shakeDuration;
			shakeHCounter = Mathf.PI;
			shakeHI = 30;
			shakeHScale = instance.shakeDistance*m;
			break;
		case ScreenShakeType.Up :
			shakeV = instance.shakeDuration;
			shakeVCounter = 0;
			shakeVI = 20;
			shakeVScale = instance.shakeDistance*m;
			break;
		case ScreenShakeType.Down :
			shakeV = instance.shakeDuration;
			shakeVCounter = Mathf.PI/2;
			shakeVI = 20;
			shakeVScale = instance.shakeDistance*m;
			break;
		case ScreenShakeType.Rumble :
			shakeRCounter1 = Random.value*8;
			shakeRCounter2 = Random.value*8;
			shakeR = m;
			shakeRI1 = 50 + Random.value*45;
			shakeRI2 = 50 + Random.value*45;
			shakeRScale = instance.shakeRumbleDistance*m;
			break;
		}
	}
	
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (shakeH > 0) {
			shakeH = Mathf.Clamp(shakeH-Time.deltaTime, 0f, 1000f);
			shakeHCounter += shakeHI*Time.deltaTime;
			// The amplitude shrinks linearly with the remaining time. With a duration of 0.5 and a
			// scale of 0.5, the peak starts near 0.25 and ends at 0 on the frame shakeH reaches 0.
			horizontalOffset = Mathf.Sin(shakeHCounter)*shakeH*shakeHScale;
		}
		
		if (shakeV > 0) {
			shakeV = Mathf.Clamp(shakeV-Time.deltaTime, 0f, 1000f);
			shakeVCounter += shakeVI*Time.deltaTime;
			verticalOffset = Mathf.Sin(shakeVCounter)*shakeV*shakeVScale;
		}
		
		if (shakeR > 0) {
			shakeR = Mathf.Clamp(shakeR-Time.deltaTime, 0f, 1000f);
			shakeRCounter1 += shakeRI1*Time.deltaTime;
			shakeRCounter2 += shakeRI2*Time.deltaTime;
			rumbleOffset = new Vector2(Mathf.Sin(shakeRCounter1)*shakeR*shakeRScale, Mathf.Sin(shakeRCounter2)*shakeR*shakeRScale);
		}
		
		// This runs every frame, even when no shake is active, so the local position is always
		// pinned to the current offsets.
		SetLocalPosition();
	}
	
	protected void SetLocalPosition() {
		transform.localPosition = new Vector3(horizontalOffset+rumbleOffset.x, verticalOffset+rumbleOffset.y, zOffset);
	}
}
