/*
 * Ends a level as the player passes through it. Entering banks the score and resets the player,
 * and leaving advances the level or, after the last one, shows the Win screen.
 */
using UnityEngine;

public class FinishingLine : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter()
	{
		GameManager.Instance.MasterScore += Player.Score;
		GameManager.Instance.ScoreList.Add(Player.Score);
		
		// Captured before ResetProps so they can be put back after it.
		int tempLives = Player.Lives;
		float tempHealth = Player.Health;
		
		// reset level
		Player.Instance.ResetProps();
		
		print("================= Finish =================");
		
		if(!GameManager.Instance.ResetLivesOnLevel)
			Player.Lives = tempLives;
		if(!GameManager.Instance.ResetHealthOnLevel)
			Player.Health = tempHealth;
		
		GameManager.Instance.DisplayLevelUp();
	}
	
	void OnTriggerExit()
	{
		if(Player.Level < GameManager.Instance.LevelCount)
		{
			GameManager.Instance.CurrentLevel = Player.Level;
			Player.Level++;
		}
		else 
		{
			print("================================================================");
			GameManager.Instance.CurrentScreen = GameManager.Screens.Win;
		}
		
	}
}
