/*
 * Runs the shop's item and the shop door each frame. The door shows open while any collider is
 * within 0.2 units of the item. When the hero comes within 0.25 units, shared InfoCarrier flags
 * decide whether the hero gets the item or is jostled away with a boo.
 */
using UnityEngine;

public class McGuffin : MonoBehaviour
{

    private Transform heroTrans;
    private Transform doorOpen, doorClosed;

	// Use this for initialization
	void Start () 
    {
        heroTrans = GameObject.Find("Hero").transform;
        doorClosed = GameObject.Find("ShopDoor_closed").transform;
        doorOpen = GameObject.Find("ShopDoor_open").transform;
        
        // The gotMcGuffin flag outlives scene loads, so an item already taken is removed as soon
        // as the scene starts again.
        if(InfoCarrier.GetInstance().gotMcGuffin)
        {
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Each frame the door resets to closed, and a zero x scale hides the other door object;
        // the check below can switch them.
        doorClosed.localScale = new Vector3(1, 1, 1);
        doorOpen.localScale = new Vector3(0, 1, 1);

        if(Physics.CheckSphere(transform.position, 0.2f))
        {
            doorClosed.localScale = new Vector3(0, 1, 1);
            doorOpen.localScale = new Vector3(1, 1, 1);
        }

        if(heroTrans != null && !InfoCarrier.GetInstance().gotMcGuffin
          && Vector2.Distance(heroTrans.position, transform.position) < 0.25f)
        {
            if(InfoCarrier.GetInstance().freeMcGuffin)
            {
                // Even when the item is free, it is only given while threat is zero or less;
                // otherwise nothing happens.
                if(InfoCarrier.GetInstance().threatLevel <= 0)
                {
                    InfoCarrier.GetInstance().gotMcGuffin = true;
                    GameObject.Find("Hero").GetComponent<CharacterAI>().GetBread();
                }
            }
            else
            {
                GameObject.Find("Hero").GetComponent<Character>().Jostle(0, -5.5f);
                NPC.Boo();
            }
        }
	}
}
