using UnityEngine;

public class ObjectInZ : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        SetPosition();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void SetPosition()
    {
        // z copies y once in Start, so depth follows initial vertical position.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
    }
}
