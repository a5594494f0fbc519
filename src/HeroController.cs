/*
 * Holds the static key bindings for two players: fire, special, the four directions and high five.
 * Other code reads them directly. The component's Start and Update do nothing.
 */
using UnityEngine;

public class HeroController : MonoBehaviour {

	public static KeyCode keyPlayer1Fire = KeyCode.Space;
	public static KeyCode keyPlayer2Fire = KeyCode.Z;
	
	public static KeyCode keyPlayer1Special = KeyCode.X;
	public static KeyCode keyPlayer2Special = KeyCode.Y;
	
	public static KeyCode keyPlayer1Up = KeyCode.UpArrow;
	public static KeyCode keyPlayer2Up = KeyCode.W;
	
	public static KeyCode keyPlayer1Down = KeyCode.DownArrow;
	public static KeyCode keyPlayer2Down = KeyCode.S;
	
	public static KeyCode keyPlayer1Left = KeyCode.LeftArrow;
	public static KeyCode keyPlayer2Left = KeyCode.A;
	
	public static KeyCode keyPlayer1Right = KeyCode.RightArrow;
	public static KeyCode keyPlayer2Right = KeyCode.D;
	
	public static KeyCode keyPlayer1HighFive = KeyCode.C;
	public static KeyCode keyPlayer2HighFive = KeyCode.U;
	
	void Start()
	{
	}
	
	void Update () 
	{
	}
}
