/*
 * Builds the game's one scene in code, then passes the command-line arguments to the host, which
 * loads and runs that scene. BuildScene creates the managers, the camera, the car, the road edges,
 * the potholes, the question sign, the language toggle and the screens. It fills their public
 * fields with sounds, placeholder textures, prefabs and references to one another. The helpers
 * below it place each object at z 0, add a box collider when a size is given, attach sounds and
 * renderers, and keep templates apart as prefabs. BuildScene must come before Host.Run, because
 * components added before the scene loads are not woken as they are added.
 */
using UnityEngine;
using System.Collections.Generic;

// The start: builds in code the one scene that the engine's scene file held, and hands it to the host
public static class Game
{
	// The layer of the road's edges, the only one the touch raycasts hit
	private const int touchLayer = 8;

	public static void Main(string[] args)
	{
		BuildScene();
		Host.Run(args);
	}

	public static void BuildScene()
	{
		// Managers, AudioManager first: the first screen change's handlers use its lists
		AudioManager audio = Make<AudioManager>("AudioManager", 0, 0);
		// The third argument is the clip length in seconds. A non-looping source reports isPlaying
		// for that long after Play, so CorrectAnswer is done after 1 s, while the looping
		// backgrounds and Engine play until stopped.
		audio.Background1 = Sound(audio.gameObject, "Background1", 60, true);
		audio.Background2 = Sound(audio.gameObject, "Background2", 60, true);
		audio.Background3 = Sound(audio.gameObject, "Background3", 60, true);
		audio.CorrectAnswer = Sound(audio.gameObject, "CorrectAnswer", 1, false);
		audio.WrongAnswer = Sound(audio.gameObject, "WrongAnswer", 1, false);
		audio.ButtonRollOver = Sound(audio.gameObject, "ButtonRollOver", 0.2f, false);
		audio.ButtonPressed = Sound(audio.gameObject, "ButtonPressed", 0.2f, false);
		audio.Tires = Sound(audio.gameObject, "Tires", 1, false);
		audio.Engine = Sound(audio.gameObject, "Engine", 2, true);

		Loader loader = Make<Loader>("Loader", 0, 0);
		loader.Flags = new List<Texture> { Tex("FlagEnglish", 120, 80), Tex("FlagItalian", 120, 80), Tex("FlagGreek", 120, 80) };

		GameManager game = Make<GameManager>("GameManager", 0, 0);
		game.LevelCount = 3;
		game.LivesCount = 3;
		game.PotholeList = new List<GameObject>();

		Make<QuestionManager>("QuestionManager", 0, 0);

		// Three road pieces ten units apart, each showing its texture through a child
		BackManager back = Make<BackManager>("BackManager", 0, 0);
		back.BackgroundObjects = new List<GameObject>();
		for(int i = 0; i < 3; i++)
		{
			// Piece i sits at y = 10 i, so the third is at y 20; every piece starts by showing the
			// level 1 road.
			GameObject background = new GameObject("Background" + (i + 1));
			background.transform.position = new Vector3(0, i * 10, 0);
			Child(background, "Road" + (i + 1), Tex("Level1Road", 512, 512));
			back.BackgroundObjects.Add(background);
		}
		back.LevelTextures = new List<LevelTextures>();
		// There is one texture list per level, Level1Road to Level3Road, matching LevelCount of 3;
		// the two transitions are named for levels 2 and 3 only.
		for(int i = 1; i <= 3; i++)
		{
			back.LevelTextures.Add(new LevelTextures { Textures = new List<Texture2D> { Tex("Level" + i + "Road", 512, 512) } });
		}
		back.Transitions = new List<Texture2D> { Tex("Level2Transition", 512, 512), Tex("Level3Transition", 512, 512) };

		// The orthographic camera looks along +z at the road
		InputManager input = Make<InputManager>("Camera", 0, 0);
		// At z -10 the camera is in front of every object, which Make places at z 0. Touch rays
		// start at the camera's z and reach colliders at or beyond it.
		input.transform.position = new Vector3(0, 0, -10);
		input.gameObject.AddComponent<Camera>();
		// 1 << 8 is 256, the bit for layer 8, so touch rays skip every collider except those on
		// that layer, which here are only the two road edges.
		input.touchInputMask = 1 << touchLayer;

		// The player's car
		Player player = Make<Player>("Player", 0, -1, 1, 1.5f);
		player.tag = "Player";
		// An overlap raises trigger messages only when one of the pair has a Rigidbody, so this
		// lets the car's box meet the edges, lines, sign and potholes.
		player.gameObject.AddComponent<Rigidbody>();
		player.CarDamage = new List<Texture2D> { Tex("CarDamage0", 64, 128), Tex("CarDamage1", 64, 128), Tex("CarDamage2", 64, 128), Tex("CarDamage3", 64, 128) };
		player.Model = Child(player.gameObject, "Car", player.CarDamage[0]);
		player.ExplosionPrefab = Prefab<Explosion>("Explosion", 1, false);
		// Each copy of the explosion reports IsAlive for 1 s after it is instantiated, the same
		// length as its sound.
		player.ExplosionPrefab.AddComponent<ParticleSystem>().duration = 1;
		// The starting line is at y 20 and the finishing line at y 200, 180 units further along
		// the road; both boxes are 16 by 0.5.
		player.StartingLine = Show(Make<StartingLine>("StartingLine", 0, 20, 16, 0.5f).gameObject, Tex("StartingLine", 1024, 32));
		player.StartingLine.AddComponent<CheckFlag>();
		player.FinishingLine = Show(Make<FinishingLine>("FinishingLine", 0, 200, 16, 0.5f).gameObject, Tex("FinishingLine", 1024, 32));
		player.WheelScreech = true;
		game.PlayerModel = player.gameObject;
		// The arrows get no collider, so they are only drawn: neither touch rays nor trigger
		// checks reach them.
		GameObject leftArrow = Show(new GameObject("LeftArrow"), Resources.Load("turnright") as Texture);
		leftArrow.tag = "leftarrow";
		leftArrow.transform.position = new Vector3(-7, 3, 0);
		GameObject rightArrow = Show(new GameObject("RightArrow"), Resources.Load("turnleft") as Texture);
		rightArrow.tag = "rightarrow";
		rightArrow.transform.position = new Vector3(7, 3, 0);

		// The road's edges, beyond the potholes' reach, steer the car when touched
		GameObject rumble = Prefab<Rumble>("Rumble", 1, true);
		// This is set on the template, so each copy starts with isAlive true, because
		// instantiating clones the field values.
		rumble.GetComponent<Rumble>().isAlive = true;
		// side takes -1 and then 1. That gives LeftBound at x -6 and RightBound at x 6, each 5
		// wide and 12 high, so the left box spans x -8.5 to -3.5; Direction carries the same sign.
		for(int side = -1; side <= 1; side += 2)
		{
			Bounds edge = Make<Bounds>(side < 0 ? "LeftBound" : "RightBound", side * 6, 0, 5, 12);
			edge.gameObject.layer = touchLayer;
			edge.Direction = side;
			edge.Player = player;
			edge.RumblePrefab = rumble;
		}

		GameObject thud = Prefab<Thud>("Thud", 0.5f, false);
		for(int i = 0; i < 3; i++)
		{
			// All three potholes start at (0, 30) with a 1×1 box and share one thud prefab.
			PotHole pothole = Make<PotHole>("Pothole", 0, 30, 1, 1);
			pothole.gameObject.AddComponent<Rigidbody>();
			pothole.ThudPrefab = thud;
			Show(pothole.gameObject, Tex("Pothole", 64, 64));
			game.PotholeList.Add(pothole.gameObject);
		}

		Question question = Make<Question>("QuestionSign", 0, 30, 1, 1);
		question.tag = "Question";
		question.RingPrefab = Prefab<Ring>("Ring", 0.5f, false);
		Show(question.gameObject, Tex("QuestionSign", 64, 64));

		// Clicked in the world, it switches the language
		UpdateLanguage language = Make<UpdateLanguage>("LanguageToggle", -7, -4, 1.5f, 1);
		// This is moved to z -1, nearer the camera than the objects at z 0, so a ray that picks
		// the nearest collider at this spot finds it first.
		language.transform.position = new Vector3(-7, -4, -1);
		Show(language.gameObject, Tex("LanguageToggle", 64, 64));

		// Screens
		Texture pause = Tex("PauseButton", 54, 54);
		Texture2D menuButton = Tex("MenuButton", 400, 100);
		Texture questionFrame = Tex("QuestionFrame", 1000, 100);
		Texture answerFrame = Tex("AnswerFrame", 800, 100);
		Make<Screen_Loading>("Screen_Loading", 0, 0);
		Make<Screen_Menu>("Screen_Menu", 0, 0);
		Make<Screen_Instructions>("Screen_Instructions", 0, 0);
		Screen_GamePlay play = Make<Screen_GamePlay>("Screen_GamePlay", 0, 0);
		play.PauseButton = pause;
		play.LifeTexture = Tex("LifeTexture", 64, 64);
		play.HealthBarBack = Tex("HealthBarBack", 404, 30);
		play.HealthBarFront = Tex("HealthBarFront", 400, 24);
		play.LevelProgress = Tex("LevelProgress", 600, 20);
		play.LevelMarker = Tex("LevelMarker", 20, 40);
		Screen_Pause pauseScreen = Make<Screen_Pause>("Screen_Pause", 0, 0);
		pauseScreen.PauseButton = pause;
		pauseScreen.MenuButton = menuButton;
		Make<Screen_Options>("Screen_Options", 0, 0).PauseButton = pause;
		Screen_Language languageScreen = Make<Screen_Language>("Screen_Language", 0, 0);
		languageScreen.PauseButton = pause;
		languageScreen.MenuButton = menuButton;
		Screen_Details details = Make<Screen_Details>("Screen_Details", 0, 0);
		details.LLPFlag = Tex("LLPFlag", 300, 150);
		details.CRLogo = Tex("CRLogo", 600, 75);
		details.GoToOnMouseDown = GameManager.Screens.Pause;
		Screen_Question questionScreen = Make<Screen_Question>("Screen_Question", 0, 0);
		questionScreen.PauseButton = pause;
		questionScreen.QuestionFrame = questionFrame;
		questionScreen.AnswerFrame = answerFrame;
		Screen_Feedback feedback = Make<Screen_Feedback>("Screen_Feedback", 0, 0);
		feedback.PauseButton = pause;
		feedback.QuestionFrame = questionFrame;
		feedback.AnswerFrame = answerFrame;
		Make<Screen_Lose>("Screen_Lose", 0, 0).LoseButton = Tex("LoseButton", 400, 100);
		Make<Screen_Win>("Screen_Win", 0, 0).WinButton = Tex("WinButton", 400, 100);
	}

	// An object with this component, here, with a box collider of this size where one is given
	static T Make<T>(string name, float x, float y, float width = 0, float height = 0) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		// A width of 0, the default, means no collider; otherwise the box is width by height by 1.
		if(width > 0)
		{
			go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		}
		return go.AddComponent<T>();
	}

	// A prefab with this component and a sound that plays on awake
	static GameObject Prefab<T>(string name, float length, bool loop) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		// The template is marked before anything is added to it, so AddComponent never wakes its
		// parts, even after the scene has loaded. Only the copies made by Instantiate wake, and
		// their sound then plays.
		go.isPrefab = true;
		Sound(go, name, length, loop).playOnAwake = true;
		go.AddComponent<T>();
		return go;
	}

	static AudioSource Sound(GameObject go, string clip, float length, bool loop)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip, length = length };
		source.loop = loop;
		return source;
	}

	static GameObject Show(GameObject go, Texture texture)
	{
		go.AddComponent<Renderer>().material.mainTexture = texture;
		return go;
	}

	static GameObject Child(GameObject parent, string name, Texture texture)
	{
		GameObject child = new GameObject(name);
		// The child is placed first and then parented. The parent setter keeps the world position,
		// so a parent at (0, 20) leaves the child at local (0, 0).
		child.transform.position = parent.transform.position;
		child.transform.parent = parent.transform;
		return Show(child, texture);
	}

	// A blank placeholder texture named after what it stands for
	static Texture2D Tex(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}
}
