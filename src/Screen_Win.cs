/*
 * Shows the end-of-game screen with a centred title, info line and score, plus two buttons. The
 * score shown is GameManager.Instance.MasterScore divided by 1000. Try Again resets MasterScore,
 * Player.Score and Player.Multiplier and returns to the main menu. Quit Game copies the loaded
 * language strings into XmlEditor.language and loads scene 1. Becoming the current screen switches
 * the music to Background3.
 */
using UnityEngine;
using NorsaNex.LoadSaveAndSerialise;

public class Screen_Win : GenericScreen
{
	public GUIStyle WinTitleTextStyle;
	public GUIStyle WinInfoTextStyle;
	public GUIStyle WinScoreTextStlye;
	public GUIStyle WinButtonTextStlye;
	public Texture2D WinButton;

	public int TitleOffset = 40;
	public int InfoOffset = 260;
	public int ScoreOffset = 340;
	public int Button1Offset = 440;
	public int Button2Offset = 570;




	protected override void Awake ()
	{
		base.Awake ();
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();	
		
		ThisScreen = GameManager.Screens.Win;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		base.Update ();
	}

	protected override void OnCustomInput ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		base.OnCustomInput ();
	}

	protected override void OnGUI ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		base.OnGUI ();

	}

	protected override void OnCustomGUI ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		Screen_Win_Data  d = Loader.ScreenDataText.WinData;

		base.OnCustomGUI ();
		
		// Title
		Vector2 title = WinTitleTextStyle.CalcSize (new GUIContent (d.Title));
		// CalcSize measures the text in its style so each label's rect can be centred: a 400-wide
		// title on a 1280 design width starts at x 440.
		GUI.Label (new Rect ((Loader.DesignWidth - title.x) / 2f, TitleOffset, title.x, title.y), d.Title, WinTitleTextStyle);

		// Info
		Vector2 info = WinInfoTextStyle.CalcSize (new GUIContent (d.Info));
		GUI.Label (new Rect ((Loader.DesignWidth - info.x) / 2f, InfoOffset, info.x, info.y), d.Info, WinInfoTextStyle);


		// Score

		string score = string.Empty;
		
		// Integer division drops the remainder, so a MasterScore of 12345 shows as 12.
		int points = GameManager.Instance.MasterScore / 1000;
		score = d.Score + ": " + points;

		Vector2 sc = WinScoreTextStlye.CalcSize (new GUIContent (score));
		GUI.Label (new Rect ((Loader.DesignWidth - sc.x) / 2f, ScoreOffset, sc.x, sc.y), score, WinScoreTextStlye);


		// Try again
		float x = (Loader.DesignWidth - WinButton.width) / 2f;
		GUIContent content1 = new GUIContent(d.ReplayButton, "Button 1");
		if (GUI.Button (new Rect (x, Button1Offset, WinButton.width, WinButton.height), content1, WinButtonTextStlye)) 
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			// All three score values are reset before leaving, so the next run starts from zero
			// points with a multiplier of 1.
			GameManager.Instance.MasterScore = 0;
			Player.Multiplier = 1;
			Player.Score = 0;
			GameManager.Instance.CurrentScreen = GameManager.Screens.MainMenu;
		}

		// Quit Game
		GUIContent content2 = new GUIContent(d.QuitButton, "Button 2");
		if (GUI.Button (new Rect (x, Button2Offset, WinButton.width, WinButton.height), content2, WinButtonTextStlye)) 
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			// The language array is set on XmlEditor's static field before Application.LoadLevel
			// switches to the scene at build index 1, so it is in place there.
			XmlEditor.language = Loader.Instance.StringLanguage.ToArray ();
			Application.LoadLevel (1);
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);


		if (GenericScreen.CurrentScreen != ThisScreen)
			return;

		AudioManager.Instance.SetMusicAudioSource ("Background3");

	}



}


public class Screen_Win_Data
{
	public string Title = "Well Done!";
	public string Info = "You completed the game!";
	public string Score = "You Scored";
	public string ReplayButton = "Try Again?";
	public string QuitButton = "Quit Game";
}
