/*
 * Keeps game state in one object that survives scene loads and is created on demand by
 * GetInstance. Other scripts change this state through the static helpers, which all use the same
 * instance field.
 */
using UnityEngine;

public class InfoCarrier : MonoBehaviour
{
    public static InfoCarrier instance;
    public SceneStartSide sceneStartSide;
    public int threatLevel;
    public bool gotMcGuffin;
    public bool freeMcGuffin;
    public bool wonGame;
    public int jostleCount;
    public int screenCount;
    public bool startCutscene = true;

    private void Start() 
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Uses instance directly, so GetInstance must have created or set it first.
    /// </summary>
    public static void AddJostle()
    {
        instance.jostleCount++;
    }

    /// <summary>
    /// Clears the per-run values but leaves wonGame and screenCount as they are.
    /// </summary>
    public void Reset()
    {
        instance.jostleCount = 0;
        instance.threatLevel = 0;
        instance.gotMcGuffin = false;
        instance.freeMcGuffin = false;
        instance.sceneStartSide = SceneStartSide.none;
        instance.startCutscene = true;
    }

    public static void IncreaseThreat()
    {
        // Only the step up from zero turns things red and starts the fight music. A call at 0 does
        // this once and ends at 1; later calls just count upward.
        if(instance.threatLevel == 0)
        {
            ColorController.GoRed();
            Sound.GetInstance().FadeToFightMusic();
        }

        instance.threatLevel++;
        Debug.Log("Threat Level at " + instance.threatLevel);
    }

    public static InfoCarrier GetInstance()
    {
        if(instance == null)
        {
            GameObject go = new GameObject("InfoCarrier");
            instance = go.AddComponent<InfoCarrier>();
        }
        
	return instance;
    }
}
