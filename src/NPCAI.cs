/*
 * Drives a non-player character by turning a small think loop into the same button flags a player
 * would press. Update adds frame time to thinkCounter and calls Think each time it passes
 * thinkRate. Think alternates between walking to the next patrol point and idling, and GetInput
 * steers toward currentTarget according to the current ThinkState. Reaching the target or being
 * jostled resets thinkCounter so the next decision comes early. Once health reaches zero, thinking
 * stops and, if allowed, the character is handed to MonsterController after 2.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public enum ThinkState {Idle, Walking, Hunting};

public class NPCAI : CharacterAI {

	public bool canBecomeMonster = true;

	public MonsterType monsterType = MonsterType.Penis;
	/// <summary>
	/// Seconds spent dead so far, compared with 2.5 in Update.
	/// </summary>
	protected float monsterTransformCounter;
	
	public float thinkRate = 1;

	public Vector2 currentTarget;
	
	protected List<Vector2> patrolPoints;
	
	protected int currentPatrolIndex = 0;
	
	/// <summary>
	/// Time since the last Think. Start and the reset helpers set it below zero or near thinkRate
	/// to delay or hurry the next one.
	/// </summary>
	public float thinkCounter = 0;
	
	/// <summary>
	/// Number of Think calls so far; its parity picks walking or idling.
	/// </summary>
	protected int thinkCount = 0;
	
	protected bool verticalFirst = false;
	
	protected ThinkState thinkState = ThinkState.Idle;
	
	
	public override void GetInput(ref bool up, ref bool down, ref bool left, ref bool right, ref bool fire, ref bool buttonJump, ref bool special, ref bool highFive)
	{
		// highFive is left as the caller passed it. Every other flag starts false, so Idle presses
		// nothing.
		up = down = left = right = fire = special = buttonJump = false;
		
		switch(thinkState)
		{
			case ThinkState.Walking:
				WalkToTarget(ref up, ref down, ref left, ref right);
			break;
			
			case ThinkState.Idle:
				
			break;
			
			case ThinkState.Hunting:
				Vector2 gap = currentTarget - new Vector2(transform.position.x, transform.position.y);
				// Once close to the target, the NPC pauses for about 0.4 seconds and tries to hit
				// the hero. Attack only fires within 0.15 vertically and 0.9 horizontally of the
				// hero.
				if(Mathf.Abs (gap.y) < 0.1f && Mathf.Abs (gap.x) < 0.15f)
				{
					ThinkSoon(0.4f);

					Attack(ref fire);
					
				}else
				{
					WalkToTarget(ref up, ref down, ref left, ref right);
				}
			break;
		}
	}
	
	protected virtual void Attack(ref bool fire)
	{
		Vector2 gap = BattleField.GetHeroPos() - new Vector2(transform.position.x, transform.position.y);
					
		if(Mathf.Abs (gap.y) < 0.15f && Mathf.Abs (gap.x) < 0.9f)
		{
			fire= true;
		}
	}
	
	protected virtual void WalkToTarget(ref bool up, ref bool down, ref bool left, ref bool right)
	{
		if(verticalFirst)
		{
			// yRadius serves as the dead zone on both axes; here vertical distance is settled
			// before horizontal.
			if(currentTarget.y > character.y + character.yRadius)
			{
				up = true;
			}else
			if(currentTarget.y < character.y - character.yRadius)
			{
				down = true;
			}else
			if(currentTarget.x > character.x + character.yRadius)
			{
				right = true;
			}else
			if(currentTarget.x < character.x - character.yRadius)
			{
				left = true;
			}else
			{
				// Inside the dead zone on both axes, arrival makes the next Update run Think at
				// once.
				ThinkNextFrame();
			}
			
		}else
		{
			if(currentTarget.x > character.x + character.yRadius)
			{
				right = true;
			}else
			if(currentTarget.x < character.x - character.yRadius)
			{
				left = true;
			}else
			if(currentTarget.y > character.y + character.yRadius)
			{
				up = true;
			}else
			if(currentTarget.y < character.y - character.yRadius)
			{
				down = true;
			}else
			{
				ThinkNextFrame();
			}
			
		}
	}
	
	protected override void Start()
	{
		base.Start ();
		
		// About 40% of NPCs settle vertical distance first.
		verticalFirst = Random.value > 0.6f;
		
		if(patrolPoints == null)
		{
			// The default patrol uses points one unit left and right of the spawn point. Half the
			// time it also adds the two corners one unit above, making a rectangle.
			patrolPoints = new List<Vector2>();
			patrolPoints.Add(new Vector2(transform.position.x - 1, transform.position.y));
			patrolPoints.Add(new Vector2(transform.position.x + 1, transform.position.y));
			
			if(UnityEngine.Random.value > 0.5f)
			{
				patrolPoints.Add(new Vector2(transform.position.x + 1, transform.position.y + 1));
				patrolPoints.Add(new Vector2(transform.position.x - 1, transform.position.y + 1));
			}
			currentTarget = patrolPoints[ UnityEngine.Random.Range(0, patrolPoints.Count)];
		}
		
		SetCurrentTarget();
		
		// A start between -3 and 0 seconds staggers the first Think, so it comes after thinkRate
		// plus up to 3 seconds.
		thinkCounter = -UnityEngine.Random.value * 3;
	}
	
	protected void SetCurrentTarget()
	{
		
		if(patrolPoints.Count > 0)
		{
			// The index only grows, so the modulo wraps it: with 4 points, index 5 picks point 1.
			currentTarget = patrolPoints[currentPatrolIndex % patrolPoints.Count];
		}else
		{
			Debug.LogError("No Patrol!!");
			// The conversion from Vector3 to Vector2 drops z.
			currentTarget = transform.position;
		}
	}
	
	public virtual void HasBeenJostled()
	{
		Debug.Log ("HAS BEEN JOSTELD");
		
		// With thinkRate 1 the counter lands between 0 and 0.6, so the next Think comes 0.4 to 1.0
		// seconds later.
		thinkCounter = thinkRate - (UnityEngine.Random.value * 0.6f) - 0.4f;
		thinkState = ThinkState.Idle;
	}
	
	
	public override void Stop ()
	{
		base.Stop ();
		
		thinkState = ThinkState.Idle;
	}
	
	protected void ThinkNextFrame()
	{
		// Update's strict > test passes once the next frame adds any positive deltaTime.
		thinkCounter = this.thinkRate;
	}
	
	protected virtual void ThinkSoon(float delay) 
	{
		thinkState = ThinkState.Idle;
		// With thinkRate 1 and delay 0.4 the counter sits at 0.6, so Think runs 0.4 seconds later.
		thinkCounter = this.thinkRate - delay;
	}
	
	protected virtual void Think()
	{
		// Update increments thinkCount before calling this, so the first call (count 1) idles and
		// the second walks.
		if(thinkCount % 2 == 0)
		{
			currentPatrolIndex ++;
			SetCurrentTarget();
			
			thinkState = ThinkState.Walking;
			
			thinkRate = 1;
		}else 
		{
			thinkState = ThinkState.Idle;
			
			// Idle lasts 0.5 to 1.0 seconds.
			thinkRate = 0.5f + (UnityEngine.Random.value * 0.5f);
		}
	}
	
	protected override void Update ()
	{
		base.Update ();
		// Dead characters skip thinking entirely.
		if(character.health <= 0)
		{
			if(canBecomeMonster)
			{
				monsterTransformCounter += Time.deltaTime;
				if(monsterTransformCounter > 2.5f)
				{
					MonsterController.ReplaceMeWithAMonster(character, monsterType);
				}
			}
			return;
		}
		
		thinkCounter += Time.deltaTime;
		if(thinkCounter > thinkRate)
		{
			// Subtracting keeps the overshoot. thinkRate is read here before Think may change it.
			thinkCounter -= thinkRate;
			thinkCount ++;
			Think();
		}
		
	}
	
	
	
}
