/*
 * Drives the player's car while the GamePlay screen is current. Each frame it advances distance
 * and score, swaps the damage texture by health band, and steers the model either from the
 * Horizontal axis or from the externally set InputFloat. Lives, health, score, multiplier and
 * distance are static, so GameManager and QuestionManager read and change them directly.
 * Coroutines run the car's lifecycle: it is hidden at y = -5.5, waits, rises to y = -1, then
 * blinks while Invincible before returning to Playing. GameManager calls ResetGame on a fresh
 * GamePlay; that sets StartLevel, so the next Update restarts the distance clock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This class controls the player in the game
public class Player : MonoBehaviour
{
#region variables
	public static Player Instance;
	/// <summary>
	/// Seconds the car stays hidden below the screen before it rises again; shipMoveOntoScreenSpeed
	/// is its rising speed in units per second.
	/// </summary>
	private const float shipInvisibleTime = 1.5f;
	private const float shipMoveOntoScreenSpeed = 5.0f;
	private const float blinkRate = 0.1f;
	private const int numberOfTimesToBlink = 10;
	private Transform myTransform;
	public GameObject Model;
	public GameObject ExplosionPrefab;
	public GameObject StartingLine;
	public GameObject FinishingLine;

	public List<Texture2D> CarDamage;
	/// <summary>
	/// Index into CarDamage of the texture last applied; HealthCheck swaps textures only when the
	/// health band differs from it.
	/// </summary>
	private int damage;
	
	private Texture2D leftarrow;
    private Texture2D leftarrowON;
    private Texture2D rightarrow;
    private Texture2D rightarrowON;

	public float PlayerSpeed = 4f; //Speed player will move from left to right
	public float PlayerTurn = 100f; //Maximum amount of rotation
	public int LevelLength = 200; //Length of level in seconds
	public static int Lives = 3;
	/// <summary>
	/// Both DestroyShip and ResetShip refill Health to the literal 100, while ResetProps uses
	/// MaxHealth.
	/// </summary>
	public static float Health = 100;
	public static float MaxHealth = 100;
	public static int Score;
	public static int Multiplier;
	public static float Distance;
	public static int Level;
	public static bool lastAnswerCorrect;
	public static bool InPlay = false;

	/// <summary>
	/// When positive, this overrides the inspector's LevelLength in Awake; zero or less keeps the
	/// inspector value.
	/// </summary>
	public static int TestLevelLength = 200;
	/// <summary>
	/// Time.time when the level started; DistanceCheck measures elapsed time from it.
	/// </summary>
	public static float TimeOffset = 0;

	/// <summary>
	/// Blink counter shared by DestroyShip, InvincibleShip and ResetShip; each sets it back to 0
	/// after its loop.
	/// </summary>
	private int blinkCount;
	
	public enum PlayerStates
	{
		Playing,
		Explosion,
		Invincible,
		StartLevel,
		EndLevel,
		Question
	}
	
	public PlayerStates PlayerState;

	public bool WheelScreech;
	private bool tyres;

	/// <summary>
	/// Steering value set from outside; Update multiplies it by 0.9 each frame while its size
	/// exceeds 0.1, so 1 takes 22 frames to fall below 0.1 (0.9^22 ≈ 0.098), after which axis
	/// steering takes over.
	/// </summary>
	public float InputFloat { get; set; }
#endregion
	
	//This sets the current instance of the singleton
	void Awake()
	{
		Instance = this;
		if(TestLevelLength > 0)
		{
			LevelLength = TestLevelLength;
		}
	}
	
	//Sets the initial variables
	void Start ()
	{
		InPlay = false;
		myTransform = transform;
		Multiplier = 1;
	}

	//Updates the player's score, health and distance
	void Update()
	{
		if(GameManager.Instance.CurrentScreen != GameManager.Screens.GamePlay)
		{
			return;
		}
		// StartLevel is set by ResetGame, so the first GamePlay frame afterwards resets Distance
		// and TimeOffset.
		if(PlayerState == PlayerStates.StartLevel)
		{
			Level = 1;
			InitialiseLevel();
			PlayerState = PlayerStates.Playing;
		}
		if(PlayerState == PlayerStates.Playing)
		{
			DistanceCheck();
			ScoreCheck();
			HealthCheck();
		}
		// Explosion, StartLevel, EndLevel and Question states get no steering, so the car holds
		// still while exploding.
		if(PlayerState == PlayerStates.Playing || PlayerState == PlayerStates.Invincible)
		{
			if(InputFloat > 0.1f || InputFloat < -0.1f)
			{
				MovePlayer(InputFloat);
				InputFloat *= 0.9f;
			}
			else
			{
				MovePlayer();
			}	
		}

	}

	public void InitialiseLevel()
	{
		Distance = 0f;
		TimeOffset = Time.time;
	}

	public void ScoreCheck()
	{
		if(GameManager.Instance.CurrentScreen != GameManager.Screens.GamePlay)
		{
			return;
		}
		// Distance is cumulative, so each frame adds more: at multiplier 2 and distance 30 a frame
		// adds 60.
		Score += (int)(Multiplier * Distance);
	}
	public void DistanceCheck(){
		if(!InPlay)
		{
			return;
		}
		// Elapsed seconds times scroll speed: 10 s at speed 3 gives 30. While InPlay is false,
		// Distance keeps its last value.
		Distance = ((Time.time - TimeOffset) * BackManager.Instance.ScrollSpeed);
	}
	
	public void HealthCheck()
	{
		// Each band takes its upper bound, so 75, 50 and 25 show the next damage texture.
		if(Health > 75 && damage != 0)
		{
			damage = 0;
			Model.GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", CarDamage[damage]);
		}
		if(Health > 50 && Health <= 75 && damage != 1)
		{
			damage = 1;
			Model.GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", CarDamage[damage]);
		}
		if(Health > 25 && Health <= 50 && damage != 2)
		{
			damage = 2;
			Model.GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", CarDamage[damage]);
		}
		if(Health > 0 && Health <= 25 && damage != 3)
		{
			damage = 3;
			Model.GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", CarDamage[damage]);
		}
		// Health is clamped to 0; the state check stops a second DestroyShip from starting during
		// an explosion or invincibility.
		if(Health <= 0)
		{
			Health = 0;
			if(PlayerState != PlayerStates.Explosion && PlayerState != PlayerStates.Invincible)
			{
				StartCoroutine(DestroyShip());
			}
		}
	}
	
	public IEnumerator DestroyShip()
	{
		PlayerState = PlayerStates.Explosion;
		// Lives and multiplier change before the wait; if no lives remain afterwards, the screen
		// switches to Lose.
		Lives--;
		Multiplier = 1; 
		Instantiate(ExplosionPrefab, transform.position, Quaternion.identity);
		gameObject.GetComponentInChildren<Renderer>().enabled = false;
		// The rise from -5.5 to -1 covers 4.5 units at 5 per second, about 0.9 s of game time.
		transform.position = new Vector3(0, -5.5f, transform.position.z);
		yield return new WaitForSeconds(shipInvisibleTime);
		if(Lives > 0)
		{
			gameObject.GetComponentInChildren<Renderer>().enabled = true;
			// The loop uses Time.deltaTime, which is 0 while GameManager has timeScale at 0, so
			// the rise stalls during Pause or Question.
			while(transform.position.y < -1)
			{
				float amtToMove = shipMoveOntoScreenSpeed * Time.deltaTime;
				transform.position = new Vector3(0, transform.position.y + amtToMove, transform.position.z);
				yield return 0;
			}
			Health = 100;
			PlayerState = PlayerStates.Invincible;
			// Ten visible blinks at 0.1 s per toggle make about 2 s of invincibility; HealthCheck
			// only runs in Playing, so damage cannot destroy the car meanwhile.
			while(blinkCount < numberOfTimesToBlink)
			{
				gameObject.GetComponentInChildren<Renderer>().enabled = !gameObject.GetComponentInChildren<Renderer>().enabled;
				if(gameObject.GetComponentInChildren<Renderer>().enabled )
				{
					blinkCount++;
				}
				yield return new WaitForSeconds(blinkRate);
			}
			blinkCount = 0;
			PlayerState = PlayerStates.Playing;
		}
		else
		{
			GameManager.Instance.CurrentScreen = GameManager.Screens.Lose;
		}
	}

	public void ResetGame()
	{
		BackManager.Instance.ResetTexturesToDefaults();
		ResetProps();
		StartCoroutine(Instance.ResetShip());
		Level = 1;
		// CurrentLevel is zero-based: fires LevelUpdateEvent, building level 1's quiz, only when the
		// level was not already 0.
		GameManager.Instance.CurrentLevel = 0;
		PlayerState = PlayerStates.StartLevel;
	}
	
	public void ResetProps()
	{
		InPlay = false;
		Score = 0;
		Health = MaxHealth;
		Distance = 0;
		Lives = GameManager.Instance.LivesCount;
	}

	public void CallResetShip()
	{
		// A hit that already dropped health to 0 gets no blink here; HealthCheck starts
		// DestroyShip instead.
		if(Health > 0)
		{
			StartCoroutine(InvincibleShip());
		}
	}
	
	public void CallDestroyShip()
	{
		StartCoroutine(DestroyShip());
	}
	
	public IEnumerator InvincibleShip()
	{
		PlayerState = PlayerStates.Invincible;
		while(blinkCount < numberOfTimesToBlink)
		{
			gameObject.GetComponentInChildren<Renderer>().enabled = !gameObject.GetComponentInChildren<Renderer>().enabled;
			if(gameObject.GetComponentInChildren<Renderer>().enabled )
			{
				blinkCount++;
			}
			yield return new WaitForSeconds(blinkRate);
		}
		blinkCount = 0;
		PlayerState = PlayerStates.Playing;
	}
	
	public IEnumerator ResetShip()
	{
		print("Called Reset Ship!");
		gameObject.GetComponentInChildren<Renderer>().enabled = false;
		transform.position = new Vector3(0, -5.5f, transform.position.z);
		yield return new WaitForSeconds(shipInvisibleTime);
		// ResetProps has already restored Lives to LivesCount, so the car rises whenever that
		// count is positive.
		if(Lives > 0)
		{
			gameObject.GetComponentInChildren<Renderer>().enabled = true;
			while(transform.position.y < -1)
			{
				float amtToMove = shipMoveOntoScreenSpeed * Time.deltaTime;
				transform.position = new Vector3(0, transform.position.y + amtToMove, transform.position.z);
				yield return 0;
			}
			Health = 100;
			// Scroll speed returns to level 1's only after the car has finished rising.
			BackManager.Instance.ScrollSpeed = BackManager.Instance.Level1Speed;
			PlayerState = PlayerStates.Invincible;
			// When FirstRun is set the car skips the invincibility blinks once, goes straight to
			// Playing and clears the flag.
			if(!GameManager.Instance.FirstRun)
			{
				while(blinkCount < numberOfTimesToBlink)
				{
					gameObject.GetComponentInChildren<Renderer>().enabled = !gameObject.GetComponentInChildren<Renderer>().enabled;
					if(gameObject.GetComponentInChildren<Renderer>().enabled )
					{
						blinkCount++;
					}
					yield return new WaitForSeconds(blinkRate);
				}
			}
			else{
				GameManager.Instance.FirstRun = false;
			}
			blinkCount = 0;
			PlayerState = PlayerStates.Playing;
		}
	}
	
	//If the player is not pressing any arrow keys, automatically adjust to center. This method is automatically called in update
	public void MovePlayer()
	{
		float amtToMove = Input.GetAxis("Horizontal");
		float speed = amtToMove * PlayerSpeed * Time.deltaTime;
		float amtToRot = amtToMove * PlayerTurn * Mathf.Rad2Deg * Time.deltaTime;
		// Rotation is kept within ±(PlayerTurn - 1): with PlayerTurn 100 that is ±99. At axis 1
		// and dt 0.016 the raw value is about 1 × 100 × 57.3 × 0.016 ≈ 91.7, inside the limit.
		if(amtToRot > PlayerTurn - 1){
			amtToRot = PlayerTurn - 1;
		}
		if(amtToRot < -PlayerTurn + 1){
			amtToRot = -PlayerTurn + 1;
		}
		if(WheelScreech)
		{
			PerformWheelScreech(amtToRot, amtToMove);
		}
		// Rotating about the z axis by -amtToRot tilts the model opposite to the input's sign.
		Model.transform.rotation = Quaternion.Euler(Vector3.zero + Vector3.back * amtToRot);
		myTransform.Translate(Vector3.right * speed);
		// The car wraps past ±7.5 to ∓7.4, just inside the other bound, so it does not wrap
		// straight back on the next frame.
		if(myTransform.position.x <= -7.5f)
		{
			myTransform.position = new Vector3(7.4f, myTransform.position.y, myTransform.position.z);
		}
		else if(myTransform.position.x >= 7.5f)
		{
			myTransform.position = new Vector3(-7.4f, myTransform.position.y, myTransform.position.z);
		}
	}
	
    void PerformWheelScreech(float amtToRot, float speed)
	{
		// Both the tilt and the input must exceed 0.9 to play the clip once; tyres clears only
		// after the clip stops, so it is not restarted mid-play.
		if((amtToRot < -0.9 || amtToRot > 0.9) && (speed > 0.9f || speed < -0.9f))
		{
			if(!tyres)
			{
				tyres = true;
				AudioManager.Instance.PlayAudioClip("Tires");
			
			}
		}
		else{
			if(!AudioManager.Instance.AudioDictionary["Tires"].isPlaying)
			{
				tyres = false;
			}
		}
	}
	
	public void MovePlayer(float speed)
	{
		// InputFloat is clamped to [-1, 1] before use, so a value of 3 steers as 1.
		if(InputFloat > 1)
		{
			InputFloat = 1;
		}
		if(InputFloat < -1)
		{
			InputFloat = -1;
		}
		float speedToMove = InputFloat * PlayerSpeed * Time.deltaTime;
		float amtToRot = InputFloat * PlayerTurn * Mathf.Rad2Deg * Time.deltaTime;
		if(amtToRot > PlayerTurn - 1)
		{
			amtToRot = PlayerTurn - 1;
		}
		if(amtToRot < -PlayerTurn + 1)
		{
			amtToRot = -PlayerTurn + 1;
		}
		if(WheelScreech)
		{
			PerformWheelScreech(amtToRot, InputFloat);
		}
		Model.transform.rotation = Quaternion.Euler(Vector3.zero + Vector3.back * amtToRot);
		myTransform.Translate(Vector3.right * speedToMove);
		// Beyond 2 degrees either way, the matching tagged arrow gets its ON texture; within ±2
		// both return to their plain textures. The tagged objects and textures are looked up again
		// every frame.
		if(amtToRot < -2)
        {
            GameObject leftarrow = GameObject.FindWithTag("leftarrow");
            Texture2D texture = Resources.Load("turnrightON", typeof(Texture2D)) as Texture2D;
            leftarrow.renderer.material.mainTexture = texture;
        }
        if(amtToRot > 2)
        {
            GameObject rightarrow = GameObject.FindWithTag("rightarrow");
            Texture2D texture = Resources.Load("turnleftON", typeof(Texture2D)) as Texture2D;
            rightarrow.renderer.material.mainTexture = texture;
        }
        if(amtToRot <= 2 && amtToRot >= -2)
        {
            GameObject rightarrow = GameObject.FindWithTag("rightarrow");
            Texture2D texture = Resources.Load("turnleft", typeof(Texture2D)) as Texture2D;
            rightarrow.renderer.material.mainTexture = texture;
            GameObject leftarrow = GameObject.FindWithTag("leftarrow");
            Texture2D texture2 = Resources.Load("turnright", typeof(Texture2D)) as Texture2D;
            leftarrow.renderer.material.mainTexture = texture2;
        }
		if(myTransform.position.x <= -7.5f)
		{
			myTransform.position = new Vector3(7.4f, myTransform.position.y, myTransform.position.z);
		}
		else if(myTransform.position.x >= 7.5f)
		{
			myTransform.position = new Vector3(-7.4f, myTransform.position.y, myTransform.position.z);
		}
	}
}
