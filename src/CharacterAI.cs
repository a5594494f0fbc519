/*
 * Supplies button states to its Character, from a controller through InputReader or, during the
 * start cutscene, the bread sequence or the win sequence, from a scripted walk. Update steps the
 * script through goIn, comeOut and pose on a timer: walk up, walk down, then hold the special
 * pose. GetBread and WonGame start it; the comeOut-to-pose step clears the shared startCutscene
 * flag and, for a win, shows the win title and fades to the title scene.
 */
using UnityEngine;

public enum GetBreadStates {goIn, comeOut, pose};

public class CharacterAI : MonoBehaviour {
  public int controllerID;
  protected Character character;
  protected bool getBreadAnims;
  protected bool wonAnims;
  protected GetBreadStates gotBreadState;
  protected float sequenceTimer;

  protected virtual void Awake() {
    character = GetComponent<Character>();
  }

  protected virtual void Start() {
    if (InfoCarrier.GetInstance().startCutscene) {
      gotBreadState = GetBreadStates.goIn;
      // The start cutscene walks in for 1 s; GetBread and WonGame use 2 s.
      sequenceTimer = 1f;
    }
  }

  public virtual void GetInput(ref bool up, ref bool down, ref bool left, ref bool right, ref bool fire, ref bool buttonJump, ref bool special, ref bool highFive) {
      special = false;
      if (!getBreadAnims && !wonAnims && !InfoCarrier.GetInstance().startCutscene) {
        InputReader.GetInput(controllerID, ref up, ref down, ref left, ref right, ref fire, ref buttonJump, ref special, ref highFive);
        // Opposing directions held together cancel out.
        if (left) if (right) left = right = false;
        if (up) if (down) up = down = false;
      } else {
        up = down = left = right = false;
        if (gotBreadState == GetBreadStates.goIn) {
          up = true;
        }
        if (gotBreadState == GetBreadStates.comeOut) {
          down = true;
        }

      }
      // The pose is shown through the special button, which Character draws in preference to any
      // state.
      if (gotBreadState == GetBreadStates.pose) {
        if (getBreadAnims || wonAnims) {
          special = true;
        }
      }
  }

  public virtual void Stop() {
  }

  protected virtual void Update() {
    if (getBreadAnims || wonAnims || InfoCarrier.GetInstance().startCutscene) {
      sequenceTimer -= Time.deltaTime;
      if (sequenceTimer <= 0) {
        if (gotBreadState == GetBreadStates.goIn) {
          gotBreadState = GetBreadStates.comeOut;
          sequenceTimer = 1f;
        } else if (gotBreadState == GetBreadStates.comeOut) {
          gotBreadState = GetBreadStates.pose;
          sequenceTimer = 2f;
          InfoCarrier.GetInstance().startCutscene = false;
          if (wonAnims) {
            TitleController.ShowTitle(TitleName.Win);
            CircleFader.FadeToScene("TitleScreen", true, true, 0.5f, 4f);
            sequenceTimer = 4f;
            InfoCarrier.GetInstance().wonGame = true;
          }
          Debug.Log("gotBreadState " + gotBreadState);
        } else if (gotBreadState == GetBreadStates.pose) {
          gotBreadState = GetBreadStates.pose;
          getBreadAnims = false;
        }
      }
    }
  }

  public void GetBread() {
    getBreadAnims = true;
    gotBreadState = GetBreadStates.goIn;
    sequenceTimer = 2f;
  }

  public void WonGame() {
    wonAnims = true;
    gotBreadState = GetBreadStates.goIn;
    sequenceTimer = 2f;
    Debug.Log("Won Game " + gotBreadState);
  }
}
