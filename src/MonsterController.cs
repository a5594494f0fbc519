/*
 * Spawns monster prefabs just beyond the screen edges, at a rate set by InfoCarrier's threat
 * level, and can swap a Character for a fallen monster. The static instance set in Awake supplies
 * the prefabs to ReplaceMeWithAMonster, so an instance must have woken first.
 */
using UnityEngine;

public enum MonsterType {Penis, Vagina};

public class MonsterController : MonoBehaviour {
	public Character monsterPenisPrefab;
	public Character monsterVaginaPrefab;
	
	protected float spawnCounter = 0;
	protected int spawnCount = 0;
	protected static MonsterController instance;
	

	void Awake() {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (InfoCarrier.GetInstance().threatLevel > 0) {
			spawnCounter += Time.deltaTime;
			if (spawnCounter > 0.5f) {
				spawnCounter -= 0.5f;
				// Each half-second tick draws 0 to 29, and a draw below the threat level spawns a
				// monster; threat 6 gives a 6 in 30 chance.
				if (Random.Range(0, 30) < InfoCarrier.GetInstance().threatLevel) {
					SpawnMonster();
				}
			}
		}
	}
	
	void SpawnMonster() {
		
		spawnCount++;

		Vector3 spawnPosition = Vector3.zero;
		// Even counts spawn two units left of the bottom-left corner and odd counts two units
		// right of the bottom-right corner, at a random y from -2 to 0.
		if (spawnCount%2 == 0) {
			spawnPosition = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0f));
			spawnPosition = new Vector3(spawnPosition.x-2, -2f+Random.value*2f, 0f);
		} else {
			spawnPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0f));
			spawnPosition = new Vector3(spawnPosition.x+2, -2f+Random.value*2f, 0f);
		}
		Instantiate(Random.Range(0, 2)!=0?monsterVaginaPrefab:monsterPenisPrefab, spawnPosition, Quaternion.identity);
	}
	
	public static void ReplaceMeWithAMonster(Character me, MonsterType type) {
		
		Debug.Log("Replace with Mosnters ");

		if (type == MonsterType.Penis) {
			Character newMonster = Instantiate(instance.monsterPenisPrefab, me.transform.position, Quaternion.identity) as Character;
			newMonster.StartFallen();	
			newMonster.SetFacingDirection(me.facingDirection);
		} else {
			Character newMonster = Instantiate(instance.monsterVaginaPrefab, me.transform.position, Quaternion.identity) as Character;
			newMonster.StartFallen();	
			newMonster.SetFacingDirection(me.facingDirection);
		}
		
		Destroy(me.gameObject);
	}
}
