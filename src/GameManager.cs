using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This class handles the current state of the game
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Counts visible phases only, so one display takes about 20 toggles at blinkRate, roughly 2
	/// seconds.
	/// </summary>
	private const int numberOfTimesToBlink = 10;
	private const float blinkRate = 0.1f;
	
	public static GameManager Instance;
	
	public static bool MouseDown;
	
	public enum Screens
	{
		None,
		Loading,
		MainMenu,
		Options,
		Instructions,
		GamePlay,
		Win,
		Lose,
		Question,
		Feedback,
		Pause,
		Language,
		Details
	}
	
	private Screens currentScreen;
	public Screens CurrentScreen 
	{
		get
		{
			return currentScreen;
		}
		set
		{
			// PreviousScreen is recorded before the event fires, so handlers can tell where the
			// game came from.
			PreviousScreen = currentScreen;
			currentScreen = value;
			if(ScreenUpdateEvent != null)
			{
				ScreenUpdateEvent(currentScreen);
			}
		}
	}
	public Screens PreviousScreen { get; set; }
	
	public GameObject PlayerModel;
	public int MasterScore { get; set; }
	public List<GameObject> PotholeList;
	
	public GameObject PauseCollection;
	public GameObject GameCollection;
	public bool ResetLivesOnLevel = false;
	public bool ResetHealthOnLevel = false;
	public int LevelCount = 3;
	public int LivesCount = 3;
	private int currentLevel = -1;
	public int CurrentLevel
	{
		get 
		{
			return currentLevel;
		}
		set
		{
			// The event fires only on a real change, so setting the same level again rebuilds no
			// quiz and leaves the speed alone.
			if(currentLevel != value)
			{
				currentLevel = value;
				if (LevelUpdateEvent != null)
				{
					LevelUpdateEvent(currentLevel);
				}
			}
		}
	}
	
	public bool FirstRun = true;
	
	public delegate void ScreenUpdateEventHandler(Screens screen);
	public static event ScreenUpdateEventHandler ScreenUpdateEvent;
	public delegate void LevelUpdateEventHandler(int level);
	
	public static event LevelUpdateEventHandler LevelUpdateEvent;
	
	public bool ShowLevelUp;
	public bool ShowGetReady;
	
	private int blinkCount;
	private int levelUpBlinkCount;
	
	public List<int> ScoreList;
	
	//This sets the current instance of the singleton
	void Awake()
	{
		Instance = this;
	}
	
	//Assigns necessary methods to delegates
	//Sets the default display screen to the "Loading" screen
	void Start()
	{
		// Both handlers are static events, so OnDestroy must remove them or a destroyed manager
		// would still be called.
		ScreenUpdateEvent += GameManager_ScreenUpdateEvent;
		LevelUpdateEvent += GameManager_LevelUpdateEvent;
		// Set after subscribing so the handler sees the first screen change.
		CurrentScreen = Screens.Loading;
	}
	
	void Update()
	{
		
	}
	
	//Remove the method references from the delegates at the end of the game
	void OnDestroy()
	{
		ScreenUpdateEvent -= GameManager_ScreenUpdateEvent;
		LevelUpdateEvent -= GameManager_LevelUpdateEvent;
	}
	
	//Prepare the level
	void ResetTheGame()
	{
		ScoreList = new List<int>();
		
		for(int i = 0; i < BackManager.Instance.BackgroundObjects.Count; i++)
		{
			// Stacks the background pieces upward 10 units apart: piece 2 goes to y = 20.
			BackManager.Instance.BackgroundObjects[i].transform.position = new Vector3(0, i*10, 0);
		}
		FirstRun = true;
		ShowGetReady = false;
		ShowLevelUp = false;
		// Starts the Get Ready blink before the player reset, which also starts its own
		// coroutines.
		DisplayGetReady();
		Player.Instance.ResetGame();
	}
	
	//Method Called when the player levels up
	public void DisplayLevelUp()
	{
		ShowLevelUp = true;
		StartCoroutine(LevelUpDisplay());
	}
	
	//Flicker the Level Up text on the screen
	private IEnumerator LevelUpDisplay()
	{
		// Counted apart from GetReadyDisplay's blinks, so a Get Ready started meanwhile by a new
		// game cuts neither display short nor lengthens it.
		while(levelUpBlinkCount < numberOfTimesToBlink)
		{
			ShowLevelUp = !ShowLevelUp;
			if(ShowLevelUp)
			{
				levelUpBlinkCount++;
			}
			yield return new WaitForSeconds(blinkRate);
		}
		levelUpBlinkCount = 0;
		ShowLevelUp = false;
		DisplayGetReady();
	}
	
	//Method called when the level is ready to begin
	public void DisplayGetReady()
	{
		ShowGetReady = true;
		Instance.StartCoroutine(GetReadyDisplay());
	}
	
	//Flicer the "Get Ready" text on the screen
	private IEnumerator GetReadyDisplay()
	{
		while(blinkCount < numberOfTimesToBlink)
		{
			ShowGetReady = !ShowGetReady;
			if(ShowGetReady)
			{
				blinkCount++;
			}
			yield return new WaitForSeconds(blinkRate);
		}
		blinkCount = 0;
		ShowGetReady = false;
	}
	
	/// <summary>
	/// Updates the background scroll speed and the questions that are loaded into the game
	/// </summary>
	void GameManager_LevelUpdateEvent(int level)
	{
		print("GameManager_LevelUpdateEvent: " + level);
		// The quiz is built before the speed changes; levels above 2 load a quiz but keep the
		// current scroll speed.
		QuestionManager.Instance.BuildNewQuiz(level);
		switch(level)
		{
			case 0:
				BackManager.Instance.ScrollSpeed = BackManager.Instance.Level1Speed;
				break;
			case 1:
				BackManager.Instance.ScrollSpeed = BackManager.Instance.Level2Speed;
				break;
			case 2:
				BackManager.Instance.ScrollSpeed = BackManager.Instance.Level3Speed;
				break;
		}
	}
	
	/// <summary>
	/// Switches the game betwen screen states.
	/// </summary>
	void GameManager_ScreenUpdateEvent(Screens screen)
	{
		print("Screen set to: " + screen);
		// Coming back from Pause or Feedback resumes play; any other route into GamePlay starts a
		// fresh game with full lives.
		if(screen == Screens.GamePlay && PreviousScreen != Screens.Pause && PreviousScreen != Screens.Feedback)
		{
			Player.Lives = LivesCount;
			ResetTheGame();
		}
		if(screen == Screens.GamePlay)
		{
			//Resume in game control
			Time.timeScale = 1.0F;
		}
		
		if(screen == Screens.Pause)
		{
			//Pause the game
			Time.timeScale = 0.0F;
		}
		
		if(screen == Screens.Question)
		{
			// Potholes are moved while the question shows, so the road ahead differs when play
			// resumes.
			foreach(GameObject pothole in PotholeList)
			{
				pothole.GetComponent<PotHole>().SetRandomPosition();
			}
			// Freezes physics and coroutine timers until a screen sets timeScale back to 1.
			Time.timeScale = 0.0F;
		}
	}
}
