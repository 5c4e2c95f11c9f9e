/*
 * Drives the game through Run's text host to check three things: switching language from the flag
 * buttons of the pause screens' Language menu, the in-world switch at screen point 102,691, and
 * saving the language and volumes across runs. The constructor gives each test a new prefs file
 * through Run.NewPlayer, so no test starts with another test's saved language. Printed screen text
 * is read back with Run.After, and game state is checked directly in Do actions between commands.
 */
using System;
using UnityEngine;
using Xunit;

// Italian and Greek: the Language menu, the in-world switch, and the saved language and volumes
public class LanguageTests
{
	public LanguageTests()
	{
		Run.NewPlayer();
	}

	[Fact]
	public void LanguageMenuFlagReloadsEveryTextAndQuiz()
	{
		string output = Run.Game("click PlayButton", "click PauseButton", "click Button 2", "click Flag 1", "click PlayButton",
			Run.WaitFor(() => GameManager.Instance.CurrentScreen == GameManager.Screens.Question), "wait 0.1");
		string menu = Run.After(output, "click Button 2");
		for (int i = 0; i < 3; i++)
		{
			Assert.Contains("tip \"Flag " + i + "\" image Flag" + new[] { "English", "Italian", "Greek" }[i], menu);
		}
		string italian = Run.After(output, "click Flag 1");
		Assert.Contains("Screen set to: MainMenu", italian);
		Assert.Contains("label \"Si parte!\"", italian);
		Assert.Contains("label \"Istruzioni:", italian);
		// The score label is searched for in everything printed from the flag click on, not only
		// up to the next command.
		Assert.Contains("label \"Punti: 0\"", output.Substring(output.IndexOf("> click Flag 1")));
		Assert.Contains("label \"Sicurezza stradale\"", Run.After(output, "wait 0.1"));
		// The presented question has to be one of Loader.Quiz1's, and Quiz1's topic has to be the
		// Italian one, which shows the quiz data was reloaded as well as the labels.
		Assert.Contains(QuestionManager.Instance.PresentedQuestion.Question, Loader.Quiz1.Questions.ConvertAll(q => q.Question));
		Assert.Equal("Sicurezza stradale", Loader.Quiz1.Topic);
	}

	[Fact]
	public void InWorldSwitchTogglesEnglishAndItalian()
	{
		string output = Run.Game("click 102 691", "wait 0.02", "click 102 691");
		Assert.Contains("label \"Si parte!\"", Run.After(output, "click 102 691"));
		Assert.Contains("label \"Getting There!\"", output.Substring(output.LastIndexOf("> click 102 691")));
	}

	[Fact]
	public void LanguageAndVolumesAreSavedAtTheEndAndRestoredAtTheNextStart()
	{
		// The end of the input ends the first run
		Run.Game("click PlayButton", "click PauseButton", "click Button 1", "click 540 240", "click 740 400", "click 800 560", "click PauseButton", "click Button 2", "click Flag 2");
		// Both runs share the prefs path that the constructor set, so the second run reads what
		// the first one saved. The expected values match the first run's three audio slider
		// clicks.
		string output = Run.Game(Run.Do(() =>
		{
			Assert.Equal(0.25f, Loader.Instance.MusicVolume, 3);
			Assert.Equal(0.75f, Loader.Instance.EffectsVolume, 3);
			Assert.Equal(0.9f, Loader.Instance.InterVolume, 3);
			Assert.Equal(0.25f, AudioManager.Instance.Music.volume, 3);
		}), "click 102 691", "quit");
		Assert.Contains("label \"Φτάνουμε!\"", output);
		// With no English printed before the switch is clicked, Greek was already in force from
		// the start.
		Assert.DoesNotContain("Getting", output.Substring(0, output.IndexOf("> click 102 691")));
		// The quit command ends the second, in English again
		Assert.Contains("label \"Getting There!\"", Run.Game());
	}
}
