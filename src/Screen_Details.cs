using UnityEngine;

/// <summary>
/// Credits screen: title, info, website, version and two logo images, all at fixed design
/// coordinates.
/// </summary>
public class Screen_Details : GenericScreen 
{
	public GUIStyle TitleStyle;
	public GUIStyle InfoStyle;
	public GUIStyle DetailedInfoStyle;
	public GUIStyle VersionStyle;
	public GUIStyle WebsiteStyle;
	public Texture LLPFlag;
	public Texture CRLogo;
	
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		base.Start ();
		ThisScreen=GameManager.Screens.Details;
		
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
		
		// Read on every GUI pass, so a language reload shows up at once.
		Screen_Details_Data data=Loader.ScreenDataText.DetailsData;
		
		base.OnCustomGUI ();

		//Draws the title text
		GUI.Label(new Rect(20, 10, 0, 0), data.Title, TitleStyle);

		//Draws the Information Text
		GUI.Label(new Rect(20, 210, 0, 0), data.Info, InfoStyle);

		//Draws the Detailed Info 
		GUI.Label(new Rect(20, 350, 0, 0), data.DetailedInfo, DetailedInfoStyle);
		
		//Draws the Website URL
		GUI.Label(new Rect(20, 650, 0, 0), data.Website, WebsiteStyle);

		//Draws the Version number 
		GUI.Label(new Rect(10, 750, 0, 0), "Version: " + CurrentBundleVersion.version, VersionStyle);

		//GUI Content Label for the LLP Flag texture
		GUIContent LLPFlagContent = new GUIContent(string.Empty, LLPFlag); 
		//Draw the flag as a button, no text but with texture
		GUI.Button(new Rect(930, 20, 300, 150), LLPFlagContent, InfoStyle);
		
		
		//GUI Content Label for the CR Logo
		GUIContent CRLogoContent = new GUIContent(string.Empty, CRLogo);
		//Draw the CR Logo as a button, no text but with texture
		GUI.Button(new Rect(940, 120, 600, 75), CRLogoContent, InfoStyle);
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	/// <summary>
	/// The base call first updates the static CurrentScreen; then music switches only when this
	/// screen is the one shown.
	/// </summary>
	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);

		if (GameManager.Instance.CurrentScreen==ThisScreen) {
			AudioManager.Instance.SetMusicAudioSource("Background1");
		}
	}
}
