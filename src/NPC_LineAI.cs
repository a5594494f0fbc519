/*
 * Makes an NPC wait in a queue of fixed line positions, stepping one slot forward every
 * lineTimerReset seconds and finally leaving for a random spot. Each instance keeps a one-point
 * patrol list, so the inherited Think keeps walking it back to its current slot. The shared
 * numInLine counts instances still queued, and the last one to leave sets InfoCarrier's
 * freeMcGuffin flag.
 */
using UnityEngine;
using System.Collections.Generic;

class NPC_LineAI : NPCAI
{

	/// <summary>
	/// Shared by all instances; BattleField.Awake sets it back to 0 as each scene wakes. When it reaches 0, freeMcGuffin is set.
	/// </summary>
	public static int numInLine = 0;
	/// <summary>
	/// Slot 0 is the front of the line, set apart from slots 1 to 4, which sit 0.75 apart in a row.
	/// </summary>
	public static List<Vector2> linePositions = new List<Vector2>(){new Vector2(0.2f, 1.5f), new Vector2(-1f, 0.3f), new Vector2(-1.75f, 0.3f), new Vector2(-2.5f, 0.3f), new Vector2(-3.25f, 0.3f)};
	public int linePos = 0;
	public float lineTimer = 10;
	public float lineTimerReset = 10;
	public bool inLine = true;
	
	protected override void Start ()
	{
		base.Start();
		
		// Replaces the patrol set up by NPCAI.Start with the single assigned slot and drops the
		// random think delay.
		patrolPoints.Clear();
		patrolPoints.Add(linePositions[linePos]);
		currentTarget = patrolPoints[0];
		verticalFirst = false;
		SetCurrentTarget();
		thinkCounter = 0;
		
		numInLine ++;
	}
	
	protected override void Update ()
	{
		base.Update();
		
		if(inLine)
		{
			lineTimer -= Time.deltaTime;
			if(lineTimer < 0)
			{
				linePos--;
				lineTimer = lineTimerReset;
				
				if(linePos == 0)
				{
					// The front slot is held for 8 seconds instead of lineTimerReset.
					lineTimer = 8;
				}
				
				if(linePos >= 0)
				{
					patrolPoints.Clear();
					patrolPoints.Add(linePositions[linePos]);
					currentTarget = patrolPoints[0];
					SetCurrentTarget();
					thinkCounter = 0;
				}else
				{
					numInLine --;
					
					Debug.Log ("Num in line "+numInLine);
					
					//We are FREE
					inLine = false;
					
					bool finding = true;
					
					Vector2 pos = new Vector2();
					
					while(finding)
					{
						// The integer Range excludes its maximum, so x is -5 to 4 and y is -4 to
						// -1. The spot is retried until it is at least 2 units from every line
						// slot.
						pos = new Vector2(UnityEngine.Random.Range(-5,5), UnityEngine.Random.Range(-4,0));
						finding = false;
						
						for(int i = 0; i < linePositions.Count; i ++)
						{
							if(Vector2.Distance(pos, linePositions[i]) < 2)
							{
								finding = true;
							}
						}
					}
					
					// On leaving the line, vertical distance is walked first.
					verticalFirst = true;
					patrolPoints.Clear();
					patrolPoints.Add(pos);
					currentTarget = patrolPoints[0];
					SetCurrentTarget();
					thinkCounter = 0;
					
					if(numInLine <= 0)
					{
						Debug.Log ("McGUFFIN FREE!!!!");
					
						InfoCarrier.GetInstance().freeMcGuffin = true;
					}
				}
			}
			
		}
	}
	
}
