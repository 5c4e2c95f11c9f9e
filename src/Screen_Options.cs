/*
 * Shows the audio settings screen: three IMGUI horizontal sliders for music, effects and interface
 * volume, each ranged 0 to 1, plus a button that goes to the Pause screen. Each slider value
 * persists between GUI passes. A matching cached volume field records what was last sent to
 * AudioManager, so a setter runs only when its slider moves. When this screen becomes current, the
 * sliders are reloaded from Loader.Instance so they match the stored volumes.
 */
using UnityEngine;

public class Screen_Options : GenericScreen
{
	public Texture PauseButton;
	public GUIStyle AudioTextStyle;
	public GUIStyle MicroTextStyle;
	public GUIStyle ThumbStyle;
	public GUIStyle SlideStyle;
	
	public int PauseButtonWidth = 54;
	public int PauseButtonHeight = 54;

	/// <summary>
	/// Last values pushed to AudioManager; each is compared with its slider field to detect a
	/// change.
	/// </summary>
	private float musicVol;
	private float effectVol;
	private float interVol;

	/// <summary>
	/// Slider positions kept across GUI passes; they start at 0.5 until the screen-change handler
	/// overwrites them.
	/// </summary>
	private float musicSlider =  0.5f;
	private float effectSlider = 0.5f;
	private float interSlider =  0.5f;


	public int SliderWidth = 400;
	public int SliderHeight = 80;



	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();	

		ThisScreen = GameManager.Screens.Options;

		// Only the music cache is seeded here. The effects and interface caches start at 0, so the
		// first GUI pass with nonzero sliders sends those two volumes.
		musicVol = musicSlider;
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
		
		Screen_Options_Data d = Loader.ScreenDataText.OptionsData;

		base.OnCustomGUI ();
		GUI.Label (new Rect (20f, 20f, 200f, 20f), d.Title, AudioTextStyle);
		
		GUIContent content = new GUIContent(string.Empty, PauseButton);
		if (GUI.Button (new Rect (1196, 20, PauseButtonWidth, PauseButtonHeight), content, AudioTextStyle)) {
			GameManager.Instance.CurrentScreen = GameManager.Screens.Pause;
		}


		// Music 
		float x = (Loader.DesignWidth - SliderWidth) / 2;
	
		// x centres the slider column: with a design width of 1280 and SliderWidth 400, x is 440,
		// and each label sits 40 units to its right.
		GUI.Label (new Rect (x + 40, 170f, 200f, 20f), d.MusicTitle, MicroTextStyle);
		musicSlider = GUI.HorizontalSlider(new Rect(x, 220, SliderWidth, SliderHeight), musicSlider, 0f, 1f, SlideStyle, ThumbStyle);

		// Effects 
		GUI.Label (new Rect (x + 40, 330f, 200f, 20f), d.EffectsTitle, MicroTextStyle);
		effectSlider = GUI.HorizontalSlider(new Rect(x, 380, SliderWidth, SliderHeight), effectSlider, 0f, 1f, SlideStyle, ThumbStyle);

		// Interface
		GUI.Label (new Rect (x + 40, 490f, 200f, 20f), d.InterfaceTitle, MicroTextStyle);
		interSlider = GUI.HorizontalSlider(new Rect(x, 540, SliderWidth, SliderHeight), interSlider, 0f, 1f, SlideStyle, ThumbStyle);


		// Any difference larger than float.Epsilon counts as movement. The cache is updated before
		// the call, so each volume is sent once per change rather than on every GUI pass.
		if (System.Math.Abs (musicSlider - musicVol) > float.Epsilon)
		{
			musicVol = musicSlider;
			AudioManager.Instance.SetMusicVolume(musicVol);
		}

		if (System.Math.Abs (effectSlider - effectVol) > float.Epsilon)
		{
			effectVol = effectSlider;
			AudioManager.Instance.SetEffectsVolume(effectVol);
		}

		if (System.Math.Abs (interSlider - interVol) > float.Epsilon)
		{
			interVol = interSlider;
			AudioManager.Instance.SetInterfaceVolume(interVol);
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
	
	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);
		
		if (CurrentScreen == ThisScreen) {
			effectSlider = Loader.Instance.EffectsVolume;
			musicSlider = Loader.Instance.MusicVolume;
			interSlider = Loader.Instance.InterVolume;
		}
	}
}

public class Screen_Options_Data
{
	public string Title 			= "Audio Settings"; 
	public string MusicTitle 		= "Music"; 
	public string EffectsTitle 		= "Effects"; 
	public string InterfaceTitle 	= "Interface"; 
}
