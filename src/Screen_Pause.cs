/*
 * Draws the pause menu: a localized title, a pause-icon button that resumes GamePlay, four stacked
 * menu buttons, and a version label. The menu buttons lead to Options, Language and Details, or
 * quit the application. Button labels come from Loader.ScreenDataText.PauseData, and every menu
 * button plays the ButtonPressed interface sound before acting. All callbacks do nothing unless
 * data is loaded and this is the current screen. Becoming current starts the Background1 music.
 */
using UnityEngine;

public class Screen_Pause : GenericScreen
{
	public Texture PauseButton;
	public GUIStyle PauseTextStyle;
	public GUIStyle MenuTextStyle;
	public Texture2D MenuButton;
	public GUIStyle VersionStyle;

	public float PauseButtonWidth  = 54;
	public float PauseButtonHeight = 54;

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{

		base.Start ();	
			
		ThisScreen = GameManager.Screens.Pause;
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

		base.OnCustomGUI ();

		// SCREEN TITLE
		Screen_Pause_Data d = Loader.ScreenDataText.PauseData;
		GUI.Label (new Rect (20f, 20f, 200f, 20f), d.PauseTitleText, PauseTextStyle);
		
		// PAUSE BUTTON
		GUIContent content = new GUIContent(string.Empty, PauseButton);
		if (GUI.Button (new Rect (1196f, 20, PauseButtonWidth, PauseButtonHeight), content, PauseTextStyle)) 
		{
			GameManager.Instance.CurrentScreen = GameManager.Screens.GamePlay;
		}

		// MENU BUTTONS
		MenuTextStyle.normal.background = MenuButton;
		// MenuButton supplies both the style background and each button's size, so it has to be
		// assigned. x centres the column: a 1280 design width and a 300-wide texture give 490.
		float x 		= (Loader.DesignWidth - MenuButton.width) / 2f;
		
		// Button 1
		GUIContent content1 = new GUIContent(d.AudioTitleText, "Button 1");
		// Buttons are spaced 120 units apart starting at y 240. The second GUIContent argument is
		// a tooltip, not visible text.
		if (GUI.Button (new Rect (x, 240f, MenuButton.width, MenuButton.height), content1, MenuTextStyle))
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			GameManager.Instance.CurrentScreen = GameManager.Screens.Options;
		}

		// Button 2
		GUIContent content2 = new GUIContent(d.LangTitleText, "Button 2");
		if (GUI.Button (new Rect (x, 360f, MenuButton.width, MenuButton.height), content2, MenuTextStyle))
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			GameManager.Instance.CurrentScreen = GameManager.Screens.Language;
		}

		// Button 4
		GUIContent content4 = new GUIContent(d.DetailsTitleText, "Button 4");
		if (GUI.Button (new Rect (x, 480f, MenuButton.width, MenuButton.height), content4, MenuTextStyle))
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			GameManager.Instance.CurrentScreen = GameManager.Screens.Details;
		}

		// Button 3
		GUIContent content3 = new GUIContent(d.QuitTitleText, "Button 3");
		if (GUI.Button (new Rect (x, 600f, MenuButton.width, MenuButton.height), content3, MenuTextStyle))
		{
			AudioManager.Instance.SetInterfaceAudioSource("ButtonPressed");
			// Application.Quit closes a built player; in the editor it has no effect.
			Application.Quit();
		}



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
/// Serializable set of pause-screen labels with English defaults.
/// </summary>
[System.Serializable]
public class Screen_Pause_Data
{
	public string PauseTitleText = "Pause Menu";
	public string BackTitleText = "Back";
	public string QuitTitleText = "Quit";
	public string AudioTitleText = "Audio";
	public string LangTitleText = "Language";
	public string DetailsTitleText = "About Game";
}
