using UnityEngine;

/// <summary>
/// Places the hero at the ScreenTransition furthest toward the side it entered from.
/// </summary>
public class Hero : MonoBehaviour {
  private void Start() {
    SceneStartSide sceneStartSide = InfoCarrier.GetInstance().sceneStartSide;
    // A start side of 0 leaves the hero where the scene put it.
    if (sceneStartSide != 0) {
      Object[] array = FindObjectsOfType(typeof(ScreenTransition));
      if (array.Length > 0) {
        Transform transform = ((ScreenTransition)array[0]).transform;
        for (int i = 1; i < array.Length; i++) {
          Transform transform2 = ((ScreenTransition)array[i]).transform;
          if (sceneStartSide == SceneStartSide.left && transform2.position.x < transform.position.x) {
            transform = transform2;
          }
          if (sceneStartSide == SceneStartSide.right && transform2.position.x > transform.position.x) {
            transform = transform2;
          }
        }
        int facingDirection = 1;
        if (sceneStartSide == SceneStartSide.right) {
          facingDirection = -1;
        }
        ((Character)gameObject.GetComponent(typeof(Character))).x = transform.position.x + 1f * facingDirection;
        ((Character)gameObject.GetComponent(typeof(Character))).y = -0.7f;
        ((Character)gameObject.GetComponent(typeof(Character))).SetFacingDirection(facingDirection);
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
