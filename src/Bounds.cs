using UnityEngine;


// Track edge: steering input and off-road penalties
public class Bounds : MonoBehaviour 
{
	public Player Player;
	public float  Direction;
	public GameObject RumblePrefab;

	private GameObject rumbler;
	
	private float speed;
	private bool slowDown;
	
	// Use this for initialization
	void Start ()
	{
		rumbler = null;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(this.rumbler != null)
		{
			Vector3 position = GameManager.Instance.PlayerModel.transform.position;
			position.z = -1.0f;
			rumbler.transform.position = position;
		}
	}
	
	/// <summary>
	/// Releasing slows the car down; pressing again cancels the slow-down.
	/// </summary>
	public void OnTouchDown(Vector3 point)
	{
		slowDown = false;
	}
	
	public void OnTouchUp(Vector3 point)
	{
		// cancel speed up
		speed = 0.0f;
		
		// flag slow down
		slowDown = true;
	}
	
	public void OnTouchStay(Vector3 point)
	{
		// remove cancel
		slowDown = false;
	
		if(Player.PlayerState == Player.PlayerStates.Question)
		{
			return;
		}
		
		// Steering strength ramps up by 0.1 per call while held, so a longer press steers harder.
		speed += 0.1f;
		// STEERING
		if(Player != null)
			Player.InputFloat = Direction * speed;
	}
	
	public void OnTouchUpdate(Vector3 point)
	{
		speed = 0.0f;
	}

	/// <summary>
	/// Runs every physics step while touching the edge, so health drains one point per step and the
	/// multiplier drops until it reaches 1.
	/// </summary>
	void OnTriggerStay()
	{
		Player.Health--;
		
		if(Player.Multiplier >= 2)
			Player.Multiplier--;
		
		if(Player.Health < 0.0f)
			Player.Health  = 0.0f;
	}
	
	void OnTriggerEnter()
	{
		// if there is a prefab and no rumbler yet
		if(RumblePrefab != null && rumbler == null)
		{
			// create it
			print("Creating Rumbler!");
			// Only one rumbler exists at a time; Update keeps it on the player model at z = -1.
			rumbler = Instantiate(RumblePrefab, transform.position, Quaternion.identity) as GameObject;
		}
	}
	
	void OnTriggerExit()
	{
		// if the rumbler is not null
		if(RumblePrefab != null && rumbler != null)
		{
			// destroy it
			Destroy(rumbler);
			rumbler  = null;
			
		}
		
		if(Player.Multiplier >= 2)
			Player.Multiplier--;
	}
}
