using UnityEngine;

public class CheckFlag : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter()
	{
		// Restarts the level clock and distance, then puts the finishing line back at LevelLength
		// ahead.
		Player.InPlay = true;
		Player.Distance = 0.0f;
		Player.TimeOffset = Time.time;
		if(Player.Instance.FinishingLine != null)
		{
			Player.Instance.FinishingLine.transform.position = new Vector3(0.0f,Player.Instance.LevelLength, 0.0f);
		}
	}
	
	void OnTriggerExit()
	{
	}
}
