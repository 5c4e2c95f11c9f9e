/*
 * Draws the main menu with IMGUI: a localized title and instructions from
 * Loader.ScreenDataText.MainMenuData, a flag button that switches GameManager to the Language
 * screen, a play button that switches to GamePlay, and a version label. Every frame and GUI
 * callback returns early unless data is loaded and GenericScreen.CurrentScreen equals this
 * screen's MainMenu value. The screen-change handler starts the Background1 music when the menu
 * becomes current.
 */
using UnityEngine;
using NorsaNex.LoadSaveAndSerialise;


public class Screen_Menu : GenericScreen
{
	public GUIStyle TitleStyle;
	public GUIStyle InstructionsStyle;
	public GUIStyle VersionStyle;
	public Texture2D FlagsB;
	public Texture2D PlayButton;
	public GUIStyle LanguageTextStyle;


	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();	

		// ThisScreen is set after base.Start, and the guards in every other callback compare
		// against it.
		ThisScreen = GameManager.Screens.MainMenu;
	}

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

		Screen_MainMenu_Data d = Loader.ScreenDataText.MainMenuData;

		base.OnCustomGUI ();

	
		GUI.Label (new Rect (20f, 10f, 0f, 0f), d.Title, TitleStyle);

		// Both textures are loaded again from a Resources folder on each GUI pass, replacing any
		// value assigned in the inspector.
		FlagsB = (Texture2D)Resources.Load("flagsb");
		if (GUI.Button (new Rect (1130, 150, 128, 128), new GUIContent(FlagsB))) {
			GameManager.Instance.CurrentScreen = GameManager.Screens.Language;

		}

		PlayButton = (Texture2D)Resources.Load("PlayButton");
		if (GUI.Button (new Rect (1130, 300, 128, 128), new GUIContent(PlayButton))) {
			GameManager.Instance.CurrentScreen = GameManager.Screens.GamePlay;
		}
	

		GUI.Label (new Rect (20f, 210f, 0f, 0f), d.Instructions, InstructionsStyle);





		GUI.Label (new Rect (10f, 750f, 0f, 0f), "Version: " + CurrentBundleVersion.version, VersionStyle);
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);

	
		if (GameManager.Instance.CurrentScreen == ThisScreen) {
			AudioManager.Instance.SetMusicAudioSource ("Background1");
		}
	}






}

/// <summary>
/// Serializable holder of four text fields, each starting as a one- or two-letter placeholder.
/// </summary>
[System.Serializable]
public class Screen_Details_Data
{
	public string Title = "T";
	public string Info = "I";
	public string DetailedInfo = "DI";
	public string Website = "W";
}
