/*
 * TimeStutter drops Time.timeScale for a moment, and Update eases it back toward targetTimeScale.
 * F1 toggles that target between 1 and 0.1.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {
	
	protected float targetTimeScale = 1;
	
	
	public static void TimeStutter() {
		TimeStutter(0.2f);		
	}
	
	public static void TimeStutter(float t) {
		Time.timeScale = t;
	}
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if (Time.timeScale < 1) {
			// The lerp uses scaled deltaTime, so recovery is slower at lower scales.
			Time.timeScale = Mathf.Lerp(Time.timeScale, targetTimeScale, Time.deltaTime*15);
		}
		
		if (Input.GetKeyDown(KeyCode.F1)) {
			if (targetTimeScale < 1) {
				Time.timeScale = 1;
				targetTimeScale = 1;
			} else {
				Time.timeScale = 0.1f;
				targetTimeScale = 0.1f;
			}
		}
	}
}
