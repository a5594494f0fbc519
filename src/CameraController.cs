/*
 * Moves the camera toward the hero each frame while the hero is alive. The target is pushed out so
 * the view's horizontal half-width stays clear of every registered edge renderer, and held so the
 * view's bottom does not go below y = -2.85. Edge renderers are kept in a static list shared by
 * all instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {

	protected Transform heroTransform;
	protected Character hero;
	protected static List<Renderer> edgeRenderers = new List<Renderer>();
	
	void Start()
	{
		heroTransform = GameObject.Find("Hero").transform;
		hero = heroTransform.GetComponent<Character>();
	}
	
	void Update () 
	{
		// Once hero health reaches zero, the camera stays where it is.
		if(heroTransform != null && hero.health > 0)
		{
			Vector3 wantedPos = new Vector3(heroTransform.position.x,
			                                heroTransform.position.y,
			                                0.0f);
											
			for(int i = 0; i < edgeRenderers.Count; i ++)
			{
				if(edgeRenderers[i] != null)
				{
					// Example: orthographicSize 5 and aspect 1.6 give a half-width of 8. An edge
					// with extents.x 1 makes this 9. With the edge centred at 20 and the hero at
					// 15, 5 < 9, so the target x becomes 11.
					float wantedXDistance = Camera.main.orthographicSize * Camera.main.aspect + edgeRenderers[i].bounds.extents.x;
					if(Mathf.Abs(wantedPos.x - edgeRenderers[i].bounds.center.x) < wantedXDistance)
					{
						if(edgeRenderers[i].bounds.center.x > wantedPos.x)
						{
							wantedPos = new Vector3(edgeRenderers[i].bounds.center.x - wantedXDistance,
						                        wantedPos.y, wantedPos.z);
						}
						else
						{
							wantedPos = new Vector3(edgeRenderers[i].bounds.center.x + wantedXDistance,
						                        wantedPos.y, wantedPos.z);
						}
					}
				}
				else
				{
					// Destroyed renderers are pruned here. i is decremented so the element shifted
					// into slot i is not skipped.
					edgeRenderers.RemoveAt(i);
					i--;
				}
			}
			
			// With orthographicSize 5, the lowest allowed y is 2.15.
			if(wantedPos.y - Camera.main.orthographicSize < -2.85f)
			{
				wantedPos = new Vector3(wantedPos.x, -2.85f + Camera.main.orthographicSize, wantedPos.z);
			}
			
			// Moves 15·deltaTime of the remaining distance each frame, so the camera eases in
			// rather than snapping.
			transform.position = Vector3.Lerp(transform.position, wantedPos, Time.deltaTime * 15.0f);
		}
	}
	
	public void RegisterEdgeRenderers(Renderer _newEdge)
	{
		edgeRenderers.Add(_newEdge);
	}
}
