/*
 * Language selection screen with a title, a button to Pause, one flag button per entry in
 * Loader.Instance.StringLanguage, and a centred caption. Picking a flag sets
 * Loader.Instance.CurrentLanguage, runs the screen-update handler with MainMenu, and resets the
 * quiz. It adds its own language-changed handler that stores the name in currentLanguage, and
 * removes it in OnDestroy.
 */
using UnityEngine;

public class Screen_Language : GenericScreen 
{
	public float PauseButtonWidth=54;
	public float PauseButtonHeight=54;
	public float LanguageButtonWidth=64;
	public float LanguageButtonHeight=64;
	public Texture PauseButton =null;
	public Texture LanguageButton =null;
	public GUIStyle LanguageTextStyle;
	public GUIStyle InfoTextStyle;
	public GUIStyle MenuTextStyle;
	public Texture2D MenuButton =null;
 	public int FlagOffset = 200;
	public int LangOffset = 500;
	

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		base.Start ();
		// A second subscription beside the base class's private handler.
		Loader.LanguageChangedEvent+=new Loader.LanguageChangedEventHandler(Loader_LanguageChangedEvent);
		ThisScreen=GameManager.Screens.Language;
		
	}
	
	private string currentLanguage;
	
	void Loader_LanguageChangedEvent (string sLang, int iLang)
	{
		currentLanguage=sLang;	
	}

	protected override void Update ()
	{
		if (!DataLoaded || CurrentScreen!=ThisScreen)
		return;

		base.Update ();
	}
	
	protected override void OnCustomInput ()
	{
		if (!DataLoaded || CurrentScreen!=ThisScreen)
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
		
		Screen_Language_Data data=Loader.ScreenDataText.LanguageData;
		
		base.OnCustomGUI ();
		
		//Draw the title
		GUI.Label(new Rect(20, 20, 200, 20), data.LanguageTitleText, LanguageTextStyle);
		
		//GUI Content for this texture over the back button
		GUIContent PauseButtonContent = new GUIContent(string.Empty, PauseButton);
		//If the gui content is clicked go to the pause screen
		if (GUI.Button(new Rect(Loader.DesignWidth - 84, 20, PauseButtonWidth, PauseButtonHeight), PauseButtonContent, LanguageTextStyle))
		{
			GameManager.Instance.CurrentScreen=GameManager.Screens.Pause;
		}
	   
	    for(int i = 0; i< Loader.Instance.StringLanguage.Count; i++)
	    {
		    // GUILabel for each texture with "Flag i" tag
			GUIContent flagContent = new GUIContent(string.Empty, Loader.Instance.Flags[i], "Flag "+ i);
			float flagWidth = Loader.Instance.Flags[i].width;
			float flagHeight = Loader.Instance.Flags[i].height;
			
			// Total row width: three flags 100 wide give 3*100 + 2*20 = 340.
			float buttonsWidth = Loader.Instance.StringLanguage.Count * flagWidth + (Loader.Instance.StringLanguage.Count - 1) * 20;
			
			// The variable now holds the x of flag i. With a design width of 1280 the row starts
			// at (1280-340)/2 = 470, and flag 1 sits at 470+20+100 = 590.
			buttonsWidth = (Loader.DesignWidth - buttonsWidth) / 2  + i * 20 + flagWidth  * i;
		
			
			
			// The flag is a button that returns the current flag to the language selected
			if(GUI.Button(new Rect(buttonsWidth,FlagOffset, flagWidth, flagHeight), flagContent, LanguageTextStyle))
			{
	            Loader.Instance.CurrentLanguage = i;
				
	            // Calls the handler directly: volumes are reapplied and the static CurrentScreen
	            // becomes MainMenu without setting GameManager.Instance.CurrentScreen.
	            GameManager_ScreenUpdateEvent(GameManager.Screens.MainMenu);
                QuestionManager.Instance.ResetQuiz();
			    } 
            
        }
	
		//Title of the button currently selected
		Vector2 langNameSize = InfoTextStyle.CalcSize(new GUIContent(data.LangTitleText));
		GUI.Label(new Rect((Loader.DesignWidth-langNameSize.x)/2, LangOffset, langNameSize.x, langNameSize.y), data.LangTitleText, InfoTextStyle);

	}

	protected override void OnDestroy ()
	{
		Loader.LanguageChangedEvent-=new Loader.LanguageChangedEventHandler(Loader_LanguageChangedEvent);
		base.OnDestroy ();
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);

		
	}
}
