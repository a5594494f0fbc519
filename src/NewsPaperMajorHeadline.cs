using UnityEngine;

/// <summary>
/// Picks a headline from the game's outcome. A static counter alternates the wording each time a
/// paper is shown.
/// </summary>
public class NewsPaperMajorHeadline : MonoBehaviour {
	TextMesh text;
	/// <summary>
	/// The value -1 marks that no headline has been shown yet.
	/// </summary>
	protected static int newsCount = -1;
	// Use this for initialization
	void Start () {
		if (newsCount < 0) {
			// The first paper starts at a random value from 0 to 99, and each later paper adds one
			// to it.
			newsCount = Random.Range(0, 100);
		}
		else {
			newsCount ++;
		}

		text = GetComponent<TextMesh>();
		// The checks run in order: no screens yet, then no threat, then a threat above 5, then a
		// threat from 1 to 5.
		if (InfoCarrier.GetInstance().screenCount <= 0) {
			switch (newsCount % 2) {
			case 0: 
				text.text = "BREAD VOTED ''BEST FOOD EVER''."; break;

			default:
				text.text = "BAKERIES ARE BACK IN STYLE."; break;

			}
			
		}
		else if (InfoCarrier.GetInstance().threatLevel <= 0) {
			switch (newsCount % 2) {
			case 0: 
				text.text = "FAR LESS FACE PUNCHING THAN USUAL."; break;
				
			default:
				text.text = "EVERYTHING THEY SAY ABOUT BREAD IS TRUE."; break;
				
			}
		}
		else if (InfoCarrier.GetInstance().threatLevel > 5) {
			switch (newsCount % 2)
			{
			case 0:
				// For example, threatLevel 7 and newsCount 42 give "7 CORPSES ON THE WAY TO
				// BAKERY."
				text.text = InfoCarrier.GetInstance().threatLevel + " CORPSES ON THE WAY TO BAKERY."; break;
			case 1:
				text.text = "IMPATIENT BREAKFASTER MURDERS " + InfoCarrier.GetInstance().threatLevel + "."; break;
				
			default:
				text.text = InfoCarrier.GetInstance().threatLevel + " MURDERED. BREAD STILL TASTY."; break;
			}
		}
		
		else if (InfoCarrier.GetInstance().threatLevel > 0) {

			switch (newsCount % 2) {
			case 0: 
				text.text = "FATAL BREAD FRENZY LEADS TO SORROW."; break;
				
			default:
				text.text = "WEEPING PARENTS FIND PEACE IN BREAD."; break;
				
			}
			
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
}
