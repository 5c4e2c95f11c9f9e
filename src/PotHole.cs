using UnityEngine;

public class PotHole : MonoBehaviour
{
	float x;
	float y;
	private float z;
	
	public  GameObject ThudPrefab;
	
	public float BoundsMin = -2.6f;
	public float BoundsMax =  2.6f;
	
	// Use this for initialization
	void Start ()
	{
		SetRandomPosition();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameManager.Instance.CurrentScreen != GameManager.Screens.GamePlay)
			return;
		
		// move the pothole down
		float distance = BackManager.Instance.ScrollSpeed * Time.deltaTime;
		float y = transform.position.y - distance;
		
		transform.position = new Vector3(x,y,z);
		
		// Recycles a pothole that has scrolled off only while at least 20 units of the level
		// remain, so no new ones spawn close to the finish.
		if(transform.position.y <= -5.0f  && Player.InPlay && Player.Distance < Player.Instance.LevelLength - 20.0f)
		{
			SetRandomPosition();	
		}
		
		// Potholes are also moved whenever they drift within 10 units of either line, so a line
		// always has clear road around it.
		if(Vector3.Distance(transform.position, Player.Instance.StartingLine.transform.position) < 10)
		{
			SetRandomPosition();
		}
		
		if(Vector3.Distance(transform.position, Player.Instance.FinishingLine.transform.position) < 10)
		{
			SetRandomPosition();
		}
	}
		
	
	public void SetRandomPosition(float lowest = 20.0f)
	{
		// random new position
		x = Random.Range(BoundsMin, BoundsMax);
		// Spawns between 20 and 40 units up at first, above the visible road.
		y = Random.Range(lowest, lowest + 20.0f);
		z = 0.0f;
		
		transform.position = new Vector3(x,y,z);
		
		// ensure the position does not encroach within starting or finishing line
		if(Vector3.Distance(transform.position, Player.Instance.StartingLine.transform.position) < 10)
		{
			// Picks again by recursion, a unit further up each time, until the spot is at least 10
			// units from both lines, which it reaches even when the lines cover the whole first band.
			SetRandomPosition(lowest + 1.0f);
		}
		
		if(Vector3.Distance(transform.position, Player.Instance.FinishingLine.transform.position) < 10)
		{
			SetRandomPosition(lowest + 1.0f);
		}
	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		// if it's a question or a health trigger
		if(otherObject.tag == "Question" || otherObject.tag == "Health")
		{
			// Set the new random position
			print("Resetting Position");
			SetRandomPosition();
		}
		
		// if it's the player
		else if(otherObject.tag == "Player" && Player.Instance.PlayerState != Player.PlayerStates.Invincible)
		{
			// impact
			Player.Health -= 30.0f;
			
			//safety
			if(Player.Health < 0.0f) Player.Health = 0.0f;
			
			// reset the multiplier
			if(Player.Multiplier >= 2)
				Player.Multiplier--;

			// And make a thud!
			Vector3 position = transform.position;
			position.z = -2;
			Instantiate(ThudPrefab, position, Quaternion.identity);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		print(collision.gameObject.tag);
		
		if(collision.gameObject.tag == "Question" || collision.gameObject.tag == "Health")
		{
			// Set the new random position
			print("Resetting Position");
			SetRandomPosition();
		}
	}
}
