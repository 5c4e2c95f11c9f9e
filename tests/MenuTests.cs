/*
 * Checks the opening screens, the game-play HUD and the pause menu by running the game through Run
 * with short command scripts and searching the printed output. Each test gets a new prefs file in
 * the constructor, so it starts as a first-time player. Run.After cuts out what one command
 * printed, and where a command is given twice it finds the first use.
 */
using System;
using UnityEngine;
using Xunit;

// The start, Play and the menus
public class MenuTests
{
	public MenuTests()
	{
		Run.NewPlayer();
	}

	[Fact]
	public void StartShowsLoadingThenTheMainMenu()
	{
		string output = Run.Game();
		Assert.True(output.IndexOf("Screen set to: Loading") < output.IndexOf("Screen set to: MainMenu"));
		// Only the text from the first screen print onward is searched, so these checks apply to
		// the menu as drawn, not to the log lines before it.
		string menu = output.Substring(output.IndexOf("--- screen"));
		Assert.Contains("label \"Getting There!\"", menu);
		Assert.Contains("label \"Instructions:", menu);
		Assert.Contains("label \"Version: 0.6.1\"", menu);
		Assert.Contains("image flagsb", menu);
		Assert.Contains("image PlayButton", menu);
	}

	[Fact]
	public void PlayShowsTheHud()
	{
		string output = Run.Game("click PlayButton", "wait 0.1");
		string hud = Run.After(output, "click PlayButton");
		Assert.Contains("Screen set to: GamePlay", hud);
		Assert.Contains("label \"Score: 0\"", hud);
		// Splitting on the texture name gives one more piece than there are matches, so 3 means
		// exactly three life icons.
		Assert.Equal(3, hud.Split("texture LifeTexture").Length - 1);
		Assert.Contains("label \"Level: 1\"", hud);
		Assert.Contains("texture HealthBarBack", hud);
		Assert.Contains("texture HealthBarFront (440, 28, 400, 24)", hud);
		// Get Ready blinks: shown on one print of the two
		Assert.Contains("label \"Get Ready!\"", output.Substring(output.IndexOf("> click PlayButton")));
	}

	[Fact]
	public void PauseMenuReachesItsScreensAndResumes()
	{
		string output = Run.Game("click PlayButton", "wait 2", "click PauseButton", "click Button 1", "click PauseButton",
			"click Button 2", "click PauseButton", "click Button 4", "click 100 100", "click PauseButton", "wait 1");
		Assert.Contains("Screen set to: Pause", Run.After(output, "click PauseButton"));
		Assert.Contains("label \"Pause Menu\"", Run.After(output, "click PauseButton"));
		Assert.Contains("label \"Audio Settings\"", Run.After(output, "click Button 1"));
		Assert.Contains("label \"Language Menu\"", Run.After(output, "click Button 2"));
		Assert.Contains("label \"About the Game\"", Run.After(output, "click Button 4"));
		// A click at 100,100 on the About screen has to lead back to the Pause Menu.
		Assert.Contains("label \"Pause Menu\"", Run.After(output, "click 100 100"));
		// LastIndexOf picks the final PauseButton click, the one that resumes play. No reset
		// message after it means resuming carries on rather than restarting the car.
		string resumed = output.Substring(output.LastIndexOf("> click PauseButton"));
		Assert.Contains("Screen set to: GamePlay", resumed);
		Assert.DoesNotContain("Called Reset Ship!", resumed);
	}

	[Fact]
	public void AudioSliderSetsTheMusicVolume()
	{
		Run.Game("click PlayButton", "click PauseButton", "click Button 1", "click 540 240", (Action)(() =>
		{
			Assert.Equal(0.25f, AudioManager.Instance.Music.volume, 3);
			Assert.Equal(0.25f, Loader.Instance.MusicVolume, 3);
			// Effects stays at 0.5, so the click at 540,240 moved only the music slider.
			Assert.Equal(0.5f, Loader.Instance.EffectsVolume, 3);
		}));
	}
}
