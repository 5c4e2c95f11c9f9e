using UnityEngine;

/* RINGS AND EXPLOSIONS CLASSES DEFINED HERE */

public class Explosion : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{	
		// Volume is read once at spawn, so later changes to the effects setting do not reach an
		// instance already playing.
		audio.volume = Loader.Instance.EffectsVolume;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If the particle system is no longer alive
		if(!particleSystem.IsAlive())
		{
			// Destroy.
			Destroy(this.gameObject);
		}
	}
}

/// <summary>
/// Lives only as long as its audio; the object is destroyed the first frame the source stops
/// playing.
/// </summary>
public class Ring : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{	
		audio.volume = Loader.Instance.EffectsVolume;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If the audio no longer playing
		if(!audio.isPlaying)
		{
			// Destroy
			Destroy(this.gameObject);
		}
	}
}

public class Rumble : MonoBehaviour
{
	/// <summary>
	/// Never cleared here; the object stays until another script sets this to false.
	/// </summary>
	public bool isAlive;
	
	// Use this for initialization
	void Start() 
	{	
		audio.volume = Loader.Instance.EffectsVolume;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If no longer alive
		if(!isAlive)
		{
			// Destroy
			Destroy(this.gameObject);
		}
	}
}
