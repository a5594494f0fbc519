using UnityEngine;

public enum TitleName {GameOver, Win, BackOfTheLine};

/// <summary>
/// Shows one title over the play scene. The scene sets one title object per TitleName, in the
/// enum's order; a shown title hides again after showTime seconds.
/// </summary>
public class TitleController : MonoBehaviour {
	public GameObject[] titles;
	public float showTime = 3f;
	
	protected float showCounter;
	protected static TitleController instance;
	
	void Awake() {
		instance = this;
		HideTitles();
	}
	
	public static void ShowTitle(TitleName titleName) {
		instance.HideTitles();
		instance.titles[(int)titleName].SetActive(true);
		instance.showCounter = instance.showTime;
	}
	
	void HideTitles() {
		foreach (GameObject title in titles) {
			title.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (showCounter > 0) {
			showCounter -= Time.deltaTime;
			if (showCounter <= 0) {
				HideTitles();
			}
		}
	}
}
