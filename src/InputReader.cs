using UnityEngine;

/// <summary>
/// Reads the keys held now through HeroController's bindings: controller 0 is player 1, any other
/// is player 2. No jump key is bound, so buttonJump is always false.
/// </summary>
public class InputReader {
	
	public static void GetInput(int controllerID, ref bool up, ref bool down, ref bool left, ref bool right, ref bool fire, ref bool buttonJump, ref bool special, ref bool highFive) {
		if (controllerID == 0) {
			up = Input.GetKey(HeroController.keyPlayer1Up);
			down = Input.GetKey(HeroController.keyPlayer1Down);
			left = Input.GetKey(HeroController.keyPlayer1Left);
			right = Input.GetKey(HeroController.keyPlayer1Right);
			fire = Input.GetKey(HeroController.keyPlayer1Fire);
			special = Input.GetKey(HeroController.keyPlayer1Special);
			highFive = Input.GetKey(HeroController.keyPlayer1HighFive);
		} else {
			up = Input.GetKey(HeroController.keyPlayer2Up);
			down = Input.GetKey(HeroController.keyPlayer2Down);
			left = Input.GetKey(HeroController.keyPlayer2Left);
			right = Input.GetKey(HeroController.keyPlayer2Right);
			fire = Input.GetKey(HeroController.keyPlayer2Fire);
			special = Input.GetKey(HeroController.keyPlayer2Special);
			highFive = Input.GetKey(HeroController.keyPlayer2HighFive);
		}
		buttonJump = false;
	}
}
