/*
 * Default English game-over text; unlike the other screen text classes here, it is not marked
 * Serializable.
 */
using UnityEngine;

public class Screen_Lose_Data
{
	public string Title="Game Over!";
	public string Info="Better Luck Next Time";
	public string Score="You Scored";
	public string ReplayButton="Try Again?";
	public string QuitButton="Quit Game";
}
