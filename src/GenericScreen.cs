/*
 * Base behaviour for one GUI screen among several. Subclasses set ThisScreen, and Update and OnGUI
 * do nothing until Loader data is loaded and the shared static CurrentScreen equals ThisScreen.
 * Start subscribes to Loader and GameManager events and OnDestroy unsubscribes them. The
 * screen-update handler pushes Loader volumes into AudioManager and records the new screen. OnGUI
 * scales a fixed design resolution to the window, draws the optional background, then calls
 * OnCustomGUI for subclass drawing.
 */
using UnityEngine;

public class GenericScreen: MonoBehaviour
{
	/// <summary>
	/// Every Awake overwrites this, so it refers to whichever screen woke last.
	/// </summary>
	public static GenericScreen Instance;
	public Texture BackgroundTexture=null;
 
protected bool DataLoaded = false;
	protected string LanguageString;
	protected int Languageid;
	protected GameManager.Screens ThisScreen;
	/// <summary>
	/// Static, so all screens share one value; each compares it with its own ThisScreen.
	/// </summary>
	public static GameManager.Screens CurrentScreen;

	public GameManager.Screens GoToOnMouseDown;

	public static Player Player;

	protected virtual void Awake ()
	{
		Instance=this;
	}

	protected virtual void Start ()
	{
		// Copies the current state because the loaded event may already have fired before Start
		// subscribed.
		DataLoaded=Loader.DataLoaded;
		Loader.LanguageChangedEvent+=Loader_LanguageChangedEvent;
		Loader.DataLoadedEvent+=Loader_DataLoadedEvent;
		GameManager.ScreenUpdateEvent+=GameManager_ScreenUpdateEvent;

		
		Player = global::Player.Instance;

	}

	protected virtual void Update ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		OnCustomInput();
	}

	protected virtual void OnGUI ()
	{
		if (!DataLoaded || CurrentScreen!=ThisScreen)
		return;

		Vector3 vScale;
		int iDesignWidth  = Loader.DesignWidth;
		int iDesignHeight = Loader.DesignHeight;
		// Example: with a design width of 1280 and a window 1920 wide, x scales by 1.5, so a rect
		// at x 100 draws at 150.
		vScale.x = (float) Screen.width  / (float) iDesignWidth;
		vScale.y = (float) Screen.height / (float) iDesignHeight;
		vScale.z = 1f;
		
		
		Matrix4x4 svMat = GUI.matrix; // save current matrix
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, vScale);

		if (BackgroundTexture!=null)
			GUI.DrawTexture(new Rect(0, 0, Loader.DesignWidth, Loader.DesignHeight), BackgroundTexture);
		
		OnCustomGUI ();
		
		GUI.matrix = svMat; // restore matrix
	}
	
	protected virtual void OnCustomInput ()
	{
		if (Input.GetMouseButtonDown(0) && GoToOnMouseDown!=GameManager.Screens.None && !GameManager.MouseDown)
		{
			// The flag stays set until the button is released, so one held press changes the
			// screen only once.
			GameManager.MouseDown=true;
			GameManager.Instance.CurrentScreen=GoToOnMouseDown;
		}
		if (Input.GetMouseButtonUp(0) && GameManager.MouseDown)
		{
			GameManager.MouseDown=false;
		}

	}
	
	protected virtual void OnCustomGUI ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
			return;
	}

	protected virtual void OnDestroy ()
	{
		// unhook listeners
		Loader.LanguageChangedEvent-=Loader_LanguageChangedEvent;
		Loader.DataLoadedEvent-=Loader_DataLoadedEvent;
		GameManager.ScreenUpdateEvent-=GameManager_ScreenUpdateEvent;
	}

	void Loader_DataLoadedEvent ()
	{
		DataLoaded=Loader.DataLoaded;
	}
	
	void Loader_LanguageChangedEvent (string sLang, int iLang)
	{

		LanguageString=sLang;
		Languageid=iLang;
	}
	
	protected virtual void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		AudioManager.Instance.SetMusicVolume(Loader.Instance.MusicVolume);
		AudioManager.Instance.SetEffectsVolume(Loader.Instance.EffectsVolume);
		AudioManager.Instance.SetInterfaceVolume(Loader.Instance.InterVolume);

		// Written by every screen's handler, all storing the same value.
		CurrentScreen=screen;
		
		if (CurrentScreen!=ThisScreen)
			return;

	}
}
