/*
 * Makes an object act as a scene exit at a screen edge. It registers its renderer with the camera
 * controller, then each frame checks whether the living hero has reached it horizontally. If so,
 * it stores the start side for the next scene and loads that scene.
 */
using UnityEngine;

public enum SceneStartSide {none, left, right};

public class ScreenTransition : MonoBehaviour 
{
    protected Renderer heroRender;
    protected Renderer myRender;

    public string sceneName;
    public SceneStartSide startSide;
    
    // Use this for initialization
    void Start() 
    {
        heroRender = GameObject.Find("Hero").renderer;
        myRender = this.renderer;

        GameObject follower = GameObject.Find("HeroFollower");
        follower.GetComponent<CameraController>().RegisterEdgeRenderers(this.renderer);
    }
    
    // Update is called once per frame
    void Update()
    {
        if(heroRender != null)
        {
            Vector3 myCenter = myRender.bounds.center;

            // Only x is compared. For example, a centre at 10 with extent 1 fires for hero centres
            // between 9 and 11.
            if(Mathf.Abs(myCenter.x - heroRender.bounds.center.x) < myRender.bounds.extents.x
              && GameObject.Find("Hero").GetComponent<Character>().health > 0)
            {
                InfoCarrier.GetInstance().sceneStartSide = startSide;
                Application.LoadLevel(sceneName);
            }
        }
        else
        {
            Debug.LogError("No HEREO!!!!");
        }
    }
}
