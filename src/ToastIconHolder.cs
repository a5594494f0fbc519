using UnityEngine;

public class ToastIconHolder : MonoBehaviour {
	
	/// <summary>
	/// Whether the toast icon has shown this run; the newspaper clears it on a restart.
	/// </summary>
	public static bool shownToast;
}
