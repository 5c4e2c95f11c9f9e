/*
 * Moves a blinking question sign down the screen during play and opens the question screen when
 * the player touches it. Start records its x and z and starts a coroutine that toggles the child
 * renderer every BlinkRate seconds. On the GamePlay screen while the player is in play, Update
 * lowers it each frame by the background scroll speed. It respawns through SetRandomPosition once
 * it is below y -5 and the player is more than 20 short of the level length. A player hit, unless
 * invincible or exploding, spawns a ring, switches screen and music, and respawns it.
 */
using UnityEngine;
using System.Collections;

public class Question : MonoBehaviour
{
    public GameObject RingPrefab;
    public float MinSpeed;
    public float MaxSpeed;
    
    private float x;
    private float y;
    private float z;

    public float BoundsMin = -2.6f;
    public float BoundsMax = 2.6f;

    
    // Frequency of flashing
    public float BlinkRate = 0.1f;

    void Start()
    {
        // Update keeps the lane and depth the sign was placed at until SetRandomPosition runs.
        x = transform.position.x;
        z = transform.position.z;
     StartCoroutine(FlashQuestion());
    }

     IEnumerator FlashQuestion()
    {
        while(true)
        {
            gameObject.GetComponentInChildren<Renderer>().enabled = !gameObject.GetComponentInChildren<Renderer>().enabled;
            yield return new WaitForSeconds(BlinkRate);
        }
    }


    void Update()
    {

        if (GameManager.Instance.CurrentScreen != GameManager.Screens.GamePlay)
        return;

       if(!Player.InPlay)
         return;

        float distance = BackManager.Instance.ScrollSpeed * Time.deltaTime;
		// This local hides the y field, which only SetRandomPosition writes.
		float y = transform.position.y - distance; 

        // x comes from the fields, set from the placed position at Start and then by
        // SetRandomPosition.
        transform.position = new Vector3(x, y, z);

        if (transform.position.y <= -5f && Player.InPlay && Player.Distance<Player.Instance.LevelLength-20 )
        {
             SetRandomPosition();
        }
    }

    

    void OnTriggerEnter(Collider otherObject)
    {
        if (otherObject.tag == "Player" 
		    	&& Player.Instance.PlayerState!=Player.PlayerStates.Invincible 
		    	&& Player.Instance.PlayerState!=Player.PlayerStates.Explosion)
        {
            GameObject ring = Instantiate(RingPrefab, transform.position, Quaternion.identity) as GameObject;

			if (GameManager.Instance.CurrentScreen!=GameManager.Screens.Question)
			{
				GameManager.Instance.CurrentScreen=GameManager.Screens.Question;
				AudioManager.Instance.SetMusicAudioSource("Background3");

                SetRandomPosition();
            }
        }
    }

    public void SetRandomPosition()
    {
        x = UnityEngine.Random.Range(BoundsMin, BoundsMax);
        // Uses the integer overload, so y is a whole number from 30 to 49.
        y = UnityEngine.Random.Range(30, 50);
        z = 0f;

        transform.position = new Vector3(x, y, z);
    }
}
