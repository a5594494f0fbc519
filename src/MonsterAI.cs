/*
 * Drives a monster NPC that switches between a calm wandering mode and an angry hunting mode on a
 * timer. Update advances a shared counter: while calm, it turns the monster angry after angryRate
 * seconds and clears hasAttacked. While angry, the counter only runs once Attack has recorded a
 * shot, and then the monster calms down. Think reads isAngry to choose a hunting target near the
 * hero, a half-way step toward the hero, or a short idle.
 */
using UnityEngine;

public class MonsterAI : NPCAI
{
	public bool isAngry = false;
	protected float angryCounter = 0.0f;
	
	protected Vector2 startPos;
	
	protected float angryRate = 2.0f;
	
	protected bool hasAttacked = false;
	
	protected override void Start ()
	{
		base.Start();
		startPos = transform.position;
		// Each monster gets its own rate between 0.5 and 2.5 seconds, so monsters change mood at
		// different times.
		angryRate = 0.5f + Random.value * 2;
	
	}
	
	public override void HasBeenJostled ()
	{
		base.HasBeenJostled ();
		// The jostled position becomes the new home position.
		startPos = transform.position;
	}
	
	public override void GetInput (ref bool up, ref bool down, ref bool left, ref bool right, ref bool fire, ref bool buttonJump, ref bool special, ref bool highFive)
	{
		base.GetInput (ref up, ref down, ref left, ref right, ref fire, ref buttonJump, ref special, ref highFive);
	}

	protected override void Think ()
	{
		if ( isAngry )
		{	
			Vector2 heroPos = BattleField.GetHeroPos();
			Vector2 pathToHero = new Vector2( heroPos.x - transform.position.x, heroPos.y - transform.position.y );
			Vector2 vectorShift = Vector2.zero;
			
			// The shift moves the target half a unit back toward the monster's side of the hero.
			// For example, with the hero 4 units to the right, the target lands 3.6 − 0.5 = 3.1
			// units to the right.
			if ( pathToHero.x > 0 )
				vectorShift = new Vector2( -0.5f, 0 );
			
			else if ( pathToHero.x < 0 )
				vectorShift = new Vector2( 0.5f, 0 );
			
			currentTarget = new Vector2(transform.position.x + pathToHero.x * 0.9f, transform.position.y + pathToHero.y * 0.9f) + vectorShift;
			
			thinkRate = 0.6f;
			thinkState = ThinkState.Hunting;
		}
		else if ( thinkCount % 2 == 0 )
		{
			// On even think counts a calm monster moves half way toward the hero, along one axis
			// picked at random.
			Vector2 heroPos = BattleField.GetHeroPos();
			Vector2 pathToHero = new Vector2( heroPos.x - transform.position.x, heroPos.y - transform.position.y );
			
			if ( Random.value > 0.5f )
				currentTarget = new Vector2( transform.position.x + pathToHero.x * 0.5f, transform.position.y );
				
			else
				currentTarget = new Vector2( transform.position.x, transform.position.y + pathToHero.y * 0.5f);
			
			thinkState = ThinkState.Walking;
			thinkRate = 1.5f;
			
			Debug.Log( "Current target " + currentTarget );
		}
		else
		{
			// On odd counts it idles for 0.3 to 0.5 seconds.
			thinkState = ThinkState.Idle;
			thinkRate =  0.3f + Random.value * 0.2f;
		}
		
	}
		
	protected override void Attack (ref bool fire)
	{
		base.Attack (ref fire);
		
		if (fire)
		{
			// Recording the shot lets Update start the angry cool-down.
			hasAttacked = true;
			ThinkSoon(0.7f);
		}
	}
		
	
	protected override void Update ()
	{
		base.Update ();
		
		if (isAngry)
		{
			if (hasAttacked)
			{
				// The counter does not advance until the monster has fired, so it stays angry
				// until it has attacked at least once.
				angryCounter += Time.deltaTime;
				
				if (angryCounter > angryRate)
				{
					isAngry = false;
					angryCounter = 0;
				}
			}
			
		}
		else
		{
			angryCounter += Time.deltaTime;
			
			if (angryCounter > angryRate)
			{
				isAngry = true;
				hasAttacked = false;
				angryCounter = 0;
			}
		}
	}
}
