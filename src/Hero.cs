/*
 * Places the hero at the edge it enters from: among all ScreenTransition objects it picks the
 * leftmost or rightmost, then sets the Character one unit inward at y −0.7, facing into the scene.
 */
using UnityEngine;

public class Hero : MonoBehaviour {
  private void Start() {
    SceneStartSide sceneStartSide = InfoCarrier.GetInstance().sceneStartSide;
    // Side value 0 leaves the hero where the scene put it.
    if (sceneStartSide != 0) {
      Object[] transitions = FindObjectsOfType(typeof(ScreenTransition));
      if (transitions.Length > 0) {
        Transform edge = ((ScreenTransition)transitions[0]).transform;
        for (int i = 1; i < transitions.Length; i++) {
          Transform other = ((ScreenTransition)transitions[i]).transform;
          if (sceneStartSide == SceneStartSide.left && other.position.x < edge.position.x) {
            edge = other;
          }
          if (sceneStartSide == SceneStartSide.right && other.position.x > edge.position.x) {
            edge = other;
          }
        }
        int facingDirection = 1;
        if (sceneStartSide == SceneStartSide.right) {
          facingDirection = -1;
        }
        // Left edge plus 1 or right edge minus 1.
        GetComponent<Character>().x = edge.position.x + facingDirection;
        GetComponent<Character>().y = -0.7f;
        GetComponent<Character>().SetFacingDirection(facingDirection);
        // Coming home through the right edge with the bread wins the game.
        if (sceneStartSide == SceneStartSide.right && InfoCarrier.GetInstance().gotMcGuffin) {
          GetComponent<CharacterAI>().WonGame();
        }
      }
    }
  }

  private void Update() {
  }
}
