/*
 * Keeps a static registry of registered Characters and answers combat and movement queries against
 * it. Characters join and leave through RegisterCharacter and RemoveCharacter. Punch hit-tests the
 * registry with box overlaps. Jostle clips a character's intended step against colliders on the
 * Characters and Walls layers, found by raycasts, and passes shoves on to any characters it hits.
 * Because Awake replaces the list, registration must happen after this component's Awake. On
 * Start, a positive threat level damages a share of the NPCs and switches to fight colour and
 * music.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleField : MonoBehaviour {

	/// <summary>
	/// Shared by every BattleField instance and every caller of the static methods.
	/// </summary>
	protected static List<Character> characters = new List<Character>();
	/// <summary>
	/// Set by the most recent registrant whose isHero is true. It stays null until one registers,
	/// so GetHeroPos cannot be used before then.
	/// </summary>
	protected static Character hero;
	protected static LayerMask cLayer;
	
	void Awake()
	{
		characters = new List<Character>();
		// The queue is counted again by its people's Starts, which run after every Awake.
		NPC_LineAI.numInLine = 0;
		// A layer bitmask with the bits for the Characters and Walls layers set. Every raycast in
		// Jostle is limited to it.
		cLayer = 1 << LayerMask.NameToLayer("Characters") | 1 << LayerMask.NameToLayer("Walls");
	}
	
	public static void RegisterCharacter(Character c)
	{
		characters.Add(c);
		if(c.isHero)
			hero = c;
	}
	
	public static void RemoveCharacter(Character c)
	{
		characters.Remove(c);
	}
	
	public static Vector2 GetHeroPos()
	{
		return hero.transform.position;
	}
	
	/// <summary>
	/// Returns true if at least one other character was hit. Each hit character receives Damage
	/// with the given impulse xI, yI.
	/// </summary>
	public static bool Punch(Character puncher, DamageType damageType, float x, float y, float xRadius, float yRadius, float xI, float yI)
	{
		bool ret = false;
		// Iterates over a copy of the list, so the list may change during Damage calls without
		// breaking the loop.
		foreach(Character c in characters.ToArray())
		{
			if(c == puncher)
				continue;
			float xDiff = c.x - x;
			float yDiff = c.y - y;
			// This is a box overlap test: the distances on each axis are compared with the summed
			// half-sizes. For example, a punch at x=0 with xRadius 0.5 hits a character at x=0.7
			// with xRadius 0.3, because 0.7 < 0.8.
			if((Mathf.Abs(xDiff) < xRadius + c.xRadius) && 
			    (Mathf.Abs(yDiff) < yRadius + c.yRadius))
			{
				c.Damage(damageType, xI, yI);
				ret = true;
			}
		}
		return ret;
	}
	
	// clip a velocity vector to obstacles
	public static bool Jostle(Character jostler, bool mustJostle, bool onlyJostleWalls, ref float xIT, ref float yIT, float xI, float yI, ref Vector3 diff)
	{
		// xIT and yIT are the step the jostler intends to take. The x axis is clipped first, so
		// the y raycasts use the already clipped xIT only through their ranges. A step of exactly
		// zero on an axis runs both of that axis's direction blocks.
		bool ret = false;
		float x = jostler.x;
		float y = jostler.y;
		// With mustJostle, the box grows by 0.1. Contact is then detected sooner, and the clipped
		// step stops 0.1 short of the hit point.
		float xR = jostler.xRadius + (mustJostle ?  0.1f : 0.0f);
		float yR = jostler.yRadius + (mustJostle ?  0.1f : 0.0f);
		
		RaycastHit hit;
		// Three parallel rays are cast per direction, from the centre and from both edges of the
		// box. Each reaches the radius plus the step plus a margin.
		if(xIT <= 0.0f)
		{
			// -x
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y, 0.0f), Vector3.left, out hit, jostler.xRadius+Mathf.Abs(xIT) +  0.2f, cLayer))
			{
				// The step is clipped when the moved left edge would pass the hit point. Example:
				// x=0, xR=0.5, xIT=-1, hit at -1.2. Then -1.5 < -1.2, and xIT becomes -1.2+0.5 =
				// -0.7, so the edge lands on the hit point.
				if(jostler.x - xR + xIT < hit.point.x)
				{
					// With onlyJostleWalls, character colliders are reported but never clip the
					// step; only non-character colliders do.
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						xIT = hit.point.x - jostler.x + xR;
					// When mustJostle is set, the result becomes true only if the hit collider is
					// a Character, which is then shoved. Otherwise any hit makes the result true.
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					// Holds the offset to the last collider hit. Only the x and upward checks set
					// it.
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y + jostler.yRadius, 0.0f), Vector3.left, out hit, jostler.xRadius+Mathf.Abs(xIT) + 0.2f, cLayer))
			{
				if(jostler.x - xR + xIT < hit.point.x)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						xIT = hit.point.x - jostler.x + xR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y - jostler.yRadius, 0.0f), Vector3.left, out hit, jostler.xRadius+Mathf.Abs(xIT) + 0.2f, cLayer))
			{
				if(jostler.x - xR + xIT < hit.point.x)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						xIT = hit.point.x - jostler.x + xR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
		}
		if(xIT >= 0.0f)
		{
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y, 0.0f), Vector3.right, out hit, jostler.xRadius+Mathf.Abs(xIT) + 0.2f, cLayer))
			{
				// This mirrors the left-hand test. The moved right edge is compared with the hit
				// point, and the clip leaves the edge on it.
				if(jostler.x + xR + xIT > hit.point.x)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						xIT = hit.point.x - jostler.x - xR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y + jostler.yRadius, 0.0f), Vector3.right, out hit, jostler.xRadius+Mathf.Abs(xIT) + 0.2f, cLayer))
			{
				if(jostler.x + xR + xIT > hit.point.x)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						xIT = hit.point.x - jostler.x - xR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y - jostler.yRadius, 0.0f), Vector3.right, out hit, jostler.xRadius+Mathf.Abs(xIT) + 0.2f, cLayer))
			{
				if(jostler.x + xR + xIT > hit.point.x)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						xIT = hit.point.x - jostler.x - xR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
		}
		
		// Upward rays start at the centre and at both horizontal edges, so the step is clipped by
		// whatever is under any part of the box's width.
		if(yIT >= 0.0f)
		{
			// +y
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y, 0.0f), Vector3.up, out hit, jostler.yRadius+Mathf.Abs(yIT) + 0.2f, cLayer))
			{
				if(jostler.y + yR + yIT > hit.point.y)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						yIT = hit.point.y - jostler.y - yR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x + jostler.xRadius, jostler.y, 0.0f), Vector3.up, out hit, jostler.yRadius+Mathf.Abs(yIT) + 0.2f, cLayer))
			{
				if(jostler.y + yR + yIT > hit.point.y)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						yIT = hit.point.y - jostler.y - yR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x - jostler.xRadius, jostler.y, 0.0f), Vector3.up, out hit, jostler.yRadius+Mathf.Abs(yIT) + 0.2f, cLayer))
			{
				if(jostler.y + yR + yIT > hit.point.y)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						yIT = hit.point.y - jostler.y - yR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
					diff = hit.collider.transform.position - jostler.transform.position;
				}
			}
		}
		if(yIT <= 0.0f)
		{
			// -y
			if(Physics.Raycast(new Vector3(jostler.x, jostler.y, 0.0f), Vector3.down, out hit, jostler.yRadius+Mathf.Abs(yIT) + 0.1f, cLayer))
			{
				// Downward hits clip yIT and shove characters in the same way, but they leave diff
				// unchanged.
				if(jostler.y - yR + yIT < hit.point.y)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						yIT = hit.point.y - jostler.y + yR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x + jostler.xRadius, jostler.y, 0.0f), Vector3.down, out hit, jostler.yRadius+Mathf.Abs(yIT) + 0.1f, cLayer))
			{
				if(jostler.y - yR + yIT < hit.point.y)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						yIT = hit.point.y - jostler.y + yR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
				}
			}
			if(Physics.Raycast(new Vector3(jostler.x - jostler.xRadius, jostler.y, 0.0f), Vector3.down, out hit, jostler.yRadius+Mathf.Abs(yIT) + 0.2f, cLayer))
			{
				if(jostler.y - yR + yIT < hit.point.y)
				{
					if(!onlyJostleWalls || hit.collider.GetComponent<Character>() == null)
						yIT = hit.point.y - jostler.y + yR;
					if(mustJostle)
						ret |= JostleCollider(hit.collider, xI, yI);
					else
						ret = true;
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Returns true and passes the impulse to the collider's Character if it has one. It returns
	/// false for walls and other colliders.
	/// </summary>
	protected static bool JostleCollider(Collider c, float xI, float yI)
	{
		Character ch = c.GetComponent<Character>();
		if(ch != null)
		{
			ch.Jostle(xI,yI);
			return true;
		}
		return false;
	}
	
	void Start()
	{	
		if(InfoCarrier.GetInstance().threatLevel > 0)
		{
			Object[] npcs = FindObjectsOfType(typeof(NPC));
			// The threat level is read as tenths of the NPC population. Example: threatLevel 3
			// with 7 NPCs gives floor(2.1) = 2 NPCs damaged.
			int npcsKill = Mathf.FloorToInt(InfoCarrier.GetInstance().threatLevel / 10.0f * npcs.Length);
			// The i < npcs.Length bound keeps levels of 10 or more from indexing past the array.
			for(int i = 0; i < npcsKill && i < npcs.Length; i ++)
			{
				Debug.Log("Kill Some NPCs! " + npcsKill);
				((NPC)npcs[i]).Damage(DamageType.Punch, 0.0f, 0.0f);
				((NPC)npcs[i]).SetNoHurt();
			}
			
			ColorController.GoRed();
			ColorController.GoRed();
			
			Sound.GetInstance().PlayFightMusic();
		}
	}
	
	void Update () 
	{
		
	}
}
