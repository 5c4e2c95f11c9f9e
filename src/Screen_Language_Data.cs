/*
 * Serializable default English text for the language screen; Screen_Language reads only
 * LanguageTitleText and LangTitleText.
 */
using UnityEngine;

[System.Serializable]
public class Screen_Language_Data
{
	public string LanguageTitleText="Language Menu";
	public string BackTitleText="Back";
	public string QuitTitleText="Quit";
	public string AudioTitleText="Audio";
	public string LangTitleText="Play in English";

}
