using UnityEngine;

public class StartingLine : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Back manager puts the starting line back to the finishing line location
		// this resets it to a new position, when it gets to -5.0f
		if(transform.position.y <= -5.0f)
		{
			// reset the position
			transform.position = new Vector3(0.0f,Player.Instance.LevelLength+15, 0.0f);
		}
	}
	
	
	void OnTriggerEnter()
	{
		// We're entering the initial tunnel, starting course
		Player.InPlay = true;
		// Entering the line starts play and sets up the level before the finishing line is placed.
		Player.Instance.InitialiseLevel();
		
		if(Player.Instance.FinishingLine != null)
		{
			Player.Instance.FinishingLine.transform.position = new Vector3(0.0f,Player.Instance.LevelLength, 0.0f);
		}
		
	}
}
