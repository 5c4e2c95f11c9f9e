/*
 * Serializable default English title and instructions for the main menu.
 */
using UnityEngine;

[System.Serializable]
public class Screen_MainMenu_Data
{
	public string Title="Getting There!";
	public string Instructions="Instructions:\nPress Left and Right arrows to move.\nPress Spacebar to fire";
}
