/*
 * Loading screen that shows a LOADING! label and moves on to MainMenu once Loader reports data
 * loaded.
 */
using UnityEngine;

public class Screen_Loading : GenericScreen 
{
	public GUIStyle LoadingTextStyle;
	public Rect LoadingTextRect;
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		base.Start ();
		ThisScreen=GameManager.Screens.Loading;
		
	}

	protected override void Update ()
	{
		// Checks GameManager.Instance.CurrentScreen rather than the static copy. Once data is
		// loaded the switch to MainMenu happens on the first frame this screen is current.
		if (!DataLoaded || GameManager.Instance.CurrentScreen!=ThisScreen)
		return;
		
		if (DataLoaded)
		{
			GameManager.Instance.CurrentScreen=GameManager.Screens.MainMenu;
		}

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
		// No guard of its own, but GenericScreen.OnGUI still returns until data is loaded and the
		// static CurrentScreen is Loading.
		base.OnGUI ();
	}

	protected override void OnCustomGUI ()
	{
		if (GameManager.Instance.CurrentScreen!=ThisScreen)
		return;
		
		//Draws the current loading screen text. Nothing much
		GUI.Label(new Rect(Loader.DesignWidth/2, Loader.DesignHeight/2, 0, 0), "LOADING!", LoadingTextStyle);
		base.OnCustomGUI ();
		
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);
	
	}
}
