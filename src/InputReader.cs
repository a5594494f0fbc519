using UnityEngine;

/// <summary>
/// Reads the keys held now through HeroController's bindings: controller 0 is player 1, any other
/// is player 2. No jump key is bound, so buttonJump is always false.
/// </summary>
public class InputReader {
	
	public static void GetInput(int controllerID, ref bool up, ref bool down, ref bool left, ref bool right, ref bool fire, ref bool buttonJump, ref bool special, ref bool highFive) {
		bool playerOne = controllerID == 0;
		up = Input.GetKey(playerOne ? HeroController.keyPlayer1Up : HeroController.keyPlayer2Up);
		down = Input.GetKey(playerOne ? HeroController.keyPlayer1Down : HeroController.keyPlayer2Down);
		left = Input.GetKey(playerOne ? HeroController.keyPlayer1Left : HeroController.keyPlayer2Left);
		right = Input.GetKey(playerOne ? HeroController.keyPlayer1Right : HeroController.keyPlayer2Right);
		fire = Input.GetKey(playerOne ? HeroController.keyPlayer1Fire : HeroController.keyPlayer2Fire);
		special = Input.GetKey(playerOne ? HeroController.keyPlayer1Special : HeroController.keyPlayer2Special);
		highFive = Input.GetKey(playerOne ? HeroController.keyPlayer1HighFive : HeroController.keyPlayer2HighFive);
		buttonJump = false;
	}
}
