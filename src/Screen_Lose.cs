using UnityEngine;

/// <summary>
/// Game over screen with final score, a replay button that resets scores, and a quit button that
/// loads scene 1.
/// </summary>
public class Screen_Lose : GenericScreen 
{
	public GUIStyle LoseTitleTextStyle;
	public GUIStyle LoseInfoTextStyle;
	public GUIStyle LoseScoreTextStlye;
	public GUIStyle LoseButtonTextStlye;
	public Texture2D LoseButton =null;
	public int TitleOffset = 40;
	public int InfoOffset = 260;
	public int ScoreOffset = 340;
	public int Button1Offset = 440;
	public int Button2Offset = 570;


	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		base.Start ();
		ThisScreen=GameManager.Screens.Lose;
		
	}

	protected override void Update ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.Update ();
	}
	
	protected override void OnCustomInput ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.OnCustomInput ();
	}

	protected override void OnGUI ()
	{
		if (!DataLoaded || CurrentScreen!=ThisScreen)
		return;

		base.OnGUI ();
	}

	protected override void OnCustomGUI ()
	{
		if (!DataLoaded || CurrentScreen!=ThisScreen)
		return;


		Screen_Lose_Data data=Loader.ScreenDataText.LoseData;
		base.OnCustomGUI ();
		
		//Prepare "You Lose!" screen
		//
		//Title Label with calculated position based on the width of the screen minus half way for centralised effect
		Vector2 titleNameSize = LoseTitleTextStyle.CalcSize(new GUIContent(data.Title));
		GUI.Label(new Rect((Loader.DesignWidth-titleNameSize.x)/2, TitleOffset, titleNameSize.x, titleNameSize.y), data.Title, LoseTitleTextStyle);
		
		//Appears below Title so that the user knows what to do
		Vector2 infoNameSize = LoseInfoTextStyle.CalcSize(new GUIContent(data.Info));
		GUI.Label(new Rect((Loader.DesignWidth-infoNameSize.x)/2, InfoOffset, infoNameSize.x, infoNameSize.y), data.Info, LoseInfoTextStyle);
		
		//Checks how to output Score to the user
		//If player is on level one the score and master score are effectively the same, so use the first score text and label
		//If player is NOT on level 1 (thus lost player's score is added to the master score in a separate section of the game)
		//score_master is not affected and is the total amount of points the user has collected for FINAL score 
		string score=string.Empty;
		// At level 1 the running score is shown; later levels show the master score, both divided
		// by 1000.
		if (Player.Level<=1) 
		{
			int number = (Player.Score) /1000;
			score=data.Score+": "+number;
		}
		else
		{
			int number = (GameManager.Instance.MasterScore) /1000;
			score=data.Score+": "+number;
		}
		//Score label will centralise as well
		Vector2 nameSize = LoseScoreTextStlye.CalcSize(new GUIContent(score));
		GUI.Label(new Rect((Loader.DesignWidth-nameSize.x)/2, ScoreOffset, nameSize.x, nameSize.y), score, LoseScoreTextStlye);
		
		//Draws the "Go Back" button - for the player to return to main menu
		
		float xoffset = (Loader.DesignWidth- LoseButton.width)/2f;
		GUIContent Button1Content = new GUIContent(data.ReplayButton, "Button 1");
		
		if(GUI.Button(new Rect(xoffset, Button1Offset, LoseButton.width, LoseButton.height), Button1Content, LoseButtonTextStlye))
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			// Scores and multiplier are reset before leaving so the next run starts from zero.
			GameManager.Instance.MasterScore = 0;
			Player.Multiplier = 1;
			Player.Score = 0;
			GameManager.Instance.CurrentScreen=GameManager.Screens.MainMenu;
			
		}
		
		//Draws the "Quit!" button - for the player to leave the game by loading level 1
		//
		GUIContent Button2Content = new GUIContent(data.QuitButton, "Button 2");
		if(GUI.Button(new Rect(xoffset, Button2Offset, LoseButton.width, LoseButton.height), Button2Content, LoseButtonTextStlye))
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			// The language list is copied out before the scene load replaces the current scene.
			XmlEditor.language = Loader.Instance.StringLanguage.ToArray();
			Application.LoadLevel(1);
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);

		if (CurrentScreen==ThisScreen) {
			AudioManager.Instance.SetMusicAudioSource("Background3");
		}
	}
}
