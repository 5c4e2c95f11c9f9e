using UnityEngine;

/// <summary>
/// Gameplay HUD: score, pause, lives, multiplier, level, health bar, level progress and banner
/// messages.
/// </summary>
public class Screen_GamePlay: GenericScreen 
{
	public GUIStyle LivesTextStyle;
	public GUIStyle ScoreTextStyle;
	public GUIStyle HealthTextStyle;
	public GUIStyle MultiTextStyle;
	public GUIStyle LevelUpTextStyle;
	public Texture LifeTexture =null;
	public float LifeTextureWidth=64;
	public float LifeTextureIndent=145;
	public Texture LevelMarker =null;
	public Texture LevelProgress =null;
	public Texture PauseButton =null;
	public Texture HealthBarBack=null;
	public Texture HealthBarFront=null;


	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		base.Start ();
		ThisScreen=GameManager.Screens.GamePlay;
		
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
		if (!DataLoaded||CurrentScreen!=ThisScreen)
			return;

		base.OnGUI ();
	}

	protected override void OnCustomGUI ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
			return;
		
		Screen_GamePlay_Data data=Loader.ScreenDataText.GamePlayData;
		
		base.OnCustomGUI ();

		//Draws players score on preview screen level
		int number = (GameManager.Instance.MasterScore + Player.Score) /1000;
        //Draws the score text
		GUI.Label(new Rect(30, 20, 200, 20), data.ScoreText + ": "+number, ScoreTextStyle);

		//Draws the pause button
		GUIContent PauseButtonContent = new GUIContent(string.Empty, PauseButton);
		//Returns the button containg the pause texure
		if (GUI.Button(new Rect(Loader.DesignWidth - 84, 20, LifeTextureWidth, LifeTextureWidth), PauseButtonContent, LivesTextStyle))
		{
			//Sets the current screen to the pause screen
			GameManager.Instance.CurrentScreen=GameManager.Screens.Pause;
		}

		//Draws the number of lives the user has
		for (int i=0; i < Player.Lives; i++)
		{
			// Lives are laid out right to left from the right edge; life i sits at DesignWidth -
			// (145 + 74*i) with the default width and a 10 gap.
			GUI.DrawTexture(new Rect(Loader.DesignWidth-(LifeTextureIndent+((LifeTextureWidth*i)+(i*10))), 20, LifeTextureWidth, LifeTextureWidth), LifeTexture);
		}

		//Draws the text for the score multiplier
		GUI.Label(new Rect(30, 690, 200, 20), "x"+Player.Multiplier, MultiTextStyle);

		//Text label for the level, displayed on the right-hand side.
		Vector2 levelSize = MultiTextStyle.CalcSize(new GUIContent(data.LevelText + ": " + Player.Level));
		GUI.Label(new Rect((Loader.DesignWidth-(levelSize.x + 30)), 690, levelSize.x + 10, 20), data.LevelText + ": " + Player.Level, MultiTextStyle);
		
		//The "x" co-ordinate of the health bar is centred horizontally
		float xHealth = (Loader.DesignWidth - HealthBarBack.width) / 2f;
		//Draws the background of the Health bar depending on set height and width
		GUI.DrawTexture(new Rect( xHealth, 25, HealthBarBack.width, HealthBarBack.height), HealthBarBack);

		//If there's no health sets it to 0 rather than allowing it to go negative
		if(Player.Health < 0)
		{
			// Clamps the real player health, not just the drawn value, so other code sees 0 after
			// the HUD runs.
			Player.Health = 0;
		}

		//Draws the health bar itself with the average, current health and middled offset
		GUI.DrawTexture(new Rect(xHealth+2, 28, (HealthBarFront.width / Player.MaxHealth) * Player.Health, HealthBarFront.height), HealthBarFront);

		//Draws the level progress bar
		if (LevelProgress!=null&&Player.InPlay)
		{
			float x = (Loader.DesignWidth - LevelProgress.width)/2f;
			// The bar sits 40 above the bottom edge.
			float y = ((Loader.DesignHeight-LevelProgress.height)-40);
			float xMarker = x;
			float yMarker = y;
			
			// Marker moves along the bar with distance, e.g. a 600-wide bar at half the level
			// length sits 300 in.
			xMarker = x + ((float)LevelProgress.width/(float)Player.LevelLength) * Player.Distance;
			yMarker = y - (LevelMarker.height/4f);
			
			GUI.DrawTexture(new Rect(x, y, LevelProgress.width, LevelProgress.height), LevelProgress);
			GUI.DrawTexture(new Rect(xMarker, yMarker, LevelMarker.width, LevelMarker.height), LevelMarker);
			
		}
		else if (LevelProgress!=null&&!Player.InPlay)
		{
			float x = (Loader.DesignWidth - LevelProgress.width)/2f;
			float y = ((Loader.DesignHeight-LevelProgress.height)-40);
			float xMarker = x;
			float yMarker = y;
			yMarker = y - (LevelMarker.height/4f);
			
			GUI.DrawTexture(new Rect(x, y, LevelProgress.width, LevelProgress.height), LevelProgress);
			GUI.DrawTexture(new Rect(xMarker, yMarker, LevelMarker.width, LevelMarker.height), LevelMarker);
		}
		
		//Prepares the Screen with a Ready! message
		if (GameManager.Instance.ShowGetReady)
		{
			//Calculates position based on width of the screen and how wide the label is so that it sits in the middle
			Vector2 nameSize = LevelUpTextStyle.CalcSize(new GUIContent(data.GetReady));
			GUI.Label(new Rect((Loader.DesignWidth-nameSize.x)/2, 200, nameSize.x, nameSize.y), data.GetReady, LevelUpTextStyle);
		}

		//Draws the User leveled up text.
		//Screen shows amount of levels are a set number of times and once player has passed all levels it stops appearing
		if(GameManager.Instance.ShowLevelUp && Player.Level < GameManager.Instance.LevelCount)
		{
			Vector2 nameSize = LevelUpTextStyle.CalcSize(new GUIContent(data.LevelUp));
			GUI.Label(new Rect((Loader.DesignWidth-nameSize.x)/2, 200, nameSize.x, nameSize.y), data.LevelUp, LevelUpTextStyle);

		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);

		// The engine loop runs only on this screen and stops on any other.
		if (GameManager.Instance.CurrentScreen==ThisScreen) {
			AudioManager.Instance.SetMusicAudioSource("Background2");
			AudioManager.Instance.PlayAudioClip("Engine");
		} else {
			AudioManager.Instance.StopAudioClip("Engine");
		}
	}
}
