using UnityEngine;

public class CutsceneController : MonoBehaviour {
	
	/// <summary>
	/// Static so any script can read or set it without a reference; starts false.
	/// </summary>
	public static bool isInCutscene = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
