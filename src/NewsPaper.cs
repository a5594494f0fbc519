/*
 * Slides a newspaper in after a delay and restarts at Home on the fire key.
 */
using UnityEngine;

public class NewsPaper : MonoBehaviour {
	public Vector3 startPos;

	private float delay = 7f;
	
	// Use this for initialization
	void Start () {
		startPos = transform.position;
		// Offsets the paper down and right so Update can slide it back to where it was placed.
		transform.position = startPos + new Vector3(1.7f, -4.4f, 0f);
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (delay > 0f) {
			delay -= Time.deltaTime;
			if (Input.GetKeyDown(HeroController.keyPlayer1Fire))
			{
				// Pressing fire during the delay only skips the wait. A second press restarts the
				// game.
				delay = 0f;
			}
		}
		else {
			if (Input.GetKeyDown(HeroController.keyPlayer1Fire))
			{
				InfoCarrier.GetInstance().Reset();
				CircleFader.FadeToScene("Home", true, true, 0.3f, 0f);
				NPC.booTitle = false;
				ToastIconHolder.shownToast = false;
			}
			Vector3 pos = transform.position;
			if (pos.x > startPos.x) {
				transform.Translate (Vector3.left * Time.deltaTime * 1.8f);
			}
			
			if (transform.position.y < startPos.y) {
				transform.Translate (Vector3.up * Time.deltaTime * 9.6f);
			}
		}
	}
}
