/*
 * Serializable holder for the gameplay HUD labels; the initialisers are the English values used
 * unless overwritten.
 */
using UnityEngine;

[System.Serializable]
public class Screen_GamePlay_Data
{
	public string ScoreText="Score";
	public string LivesText="Lives";
	public string HealthText="Health";
	public string LevelText="Level";
	public string GetReady="Get Ready!";
	public string LevelUp="Level Up!";
}
