using UnityEngine;

public class Thud : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		// Like Ring, the volume is only set at spawn and the object is destroyed once the sound
		// ends.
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
