/*
 * Picks a newspaper headline for its TextMesh from the run's state: the first screen, no threat,
 * more than 20 jostled, or otherwise.
 */
using UnityEngine;
	
public class NewsPaperMinorHeadline : MonoBehaviour
{
	/// <summary>
	/// Static across all headlines. It starts as a random value from 0 to 99, then goes up by one
	/// for each later headline, so successive headlines rotate through their options.
	/// </summary>
	protected static int newsCount = -1;
	
	TextMesh text;
	
	void Start ()
	{
		if(newsCount < 0)
			newsCount = Random.Range( 0, 100 );
		else
			newsCount ++;
		
		text = GetComponent<TextMesh>();

		if(InfoCarrier.GetInstance().screenCount <= 0)
		{
			// Example: a newsCount of 41 gives 41 % 3 = 2, which selects the default headline.
			switch(newsCount % 3)
			{
			case 0:
				text.text = "TOAST NOW THE NATIONAL\nFOOD STUFF.";
				break;
			case 1:
				text.text = "ALL YOU NEED\nIS TOAST.";
				break;
			default:
				text.text = "BREAD SUPPLY RUNNING\nDANGEROUSLY LOW.";
				break;
			}
		}
		else if(InfoCarrier.GetInstance().threatLevel <= 0)
		{
			switch(newsCount % 2)
			{
			case 0:
				text.text = "COURAGEOUS MAN REFUSES\nTO FIGHT.";
				break;
			default:
				text.text = "SCIENTISTS FIND THAT\nBREAD IS TASTY.";
				break;
			}
		}
		else if(InfoCarrier.GetInstance().jostleCount > 20)
		{
			switch(newsCount % 2)
			{
			case 0:
				text.text = "SERIAL JOSTLER ON\nTHE LOOSE. " + InfoCarrier.GetInstance().jostleCount + " JOSTLED.";
				break;
			default:
				text.text = InfoCarrier.GetInstance().jostleCount + " JOSTLED. KEEP\nYOUR KIDS INDOORS.";
				break;
			}
		}
		else
		{
			switch(newsCount % 2)
			{
			case 0:
				text.text = "MYSTERY BREAD DISCOVERED\nIN SAN FRANSISCO.";
				break;
			case 1:
				text.text = "JOSTLER RUNS AMOK\nDOWNTOWN.";
				break;
			default:
				text.text = "ALL BREAD DIET\nLOSE WEIGHT, SEXY.";
				break;
			}
		}
	}
	
	void Update () 
	{
		
	}
}
