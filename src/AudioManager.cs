/*
 * Keeps one scene-wide lookup of named audio sources plus three playback slots, for music, effects
 * and interface sounds. Awake publishes the instance. Start fills the lookup, and every later call
 * finds its source by name, so a name that is unknown or whose field is unassigned is silently
 * ignored. The volume setters change the live sources and copy the value into Loader's stored
 * volumes.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

    public static AudioManager Instance;

	/// <summary>
	/// Keys are the field names, such as "Engine". The dictionary is created in Start, so it stays
	/// null until Start has run, and a lookup before then throws.
	/// </summary>
	public Dictionary<string, AudioSource> AudioDictionary;
	
	// background audio audio
	public AudioSource Background1;
	public AudioSource Background2;
	public AudioSource Background3;
	
	// other sounds
	public AudioSource CorrectAnswer;
	public AudioSource WrongAnswer;
	public AudioSource ButtonRollOver;
	public AudioSource ButtonPressed;
	public AudioSource Tires;
	public AudioSource Engine;
	
	// Public properties, audio sources thyt are playing atm
	public AudioSource Music  { get; set; }
	public AudioSource Effects { get; set; }
	public AudioSource Interface { get; set; }
	
	/// <summary>
	/// Holds only Tires and Engine, the sources that follow the effects volume even when they are
	/// not the current Effects slot.
	/// </summary>
	private List<AudioSource> EffectsList;


	void Awake()
    {
		Instance = this;
	}

    void Start()
    {
		// with all the audio, populate the dictionary
		
		AudioDictionary  = new Dictionary<string, AudioSource>();
		EffectsList = new List<AudioSource>();
		
		// Unassigned fields are skipped, so their names never become keys and the methods below
		// return early for them.
		if(Background1 != null) AudioDictionary.Add("Background1", Background1);
		if(Background2 != null) AudioDictionary.Add("Background2", Background2);
		if(Background3 != null) AudioDictionary.Add("Background3", Background3);
		if(CorrectAnswer != null) AudioDictionary.Add("CorrectAnswer", CorrectAnswer);
		if(WrongAnswer != null) AudioDictionary.Add("WrongAnswer", WrongAnswer);
		if(ButtonRollOver != null) AudioDictionary.Add("ButtonRollOver", ButtonRollOver);
		if(ButtonPressed != null) AudioDictionary.Add("ButtonPressed", ButtonPressed);
		if(Tires != null)
        {
            AudioDictionary.Add("Tires", Tires);
            EffectsList.Add(Tires);
        }
		if(Engine != null)
		{
        	AudioDictionary.Add("Engine", Engine);
            EffectsList.Add(Engine);
		}
    }
	
	// sets and plays the music source
	public void SetMusicAudioSource(string name)
	{
		if(!AudioDictionary.ContainsKey(name))
			return;
		
		// Asking for the source already in the slot returns here, so the track keeps playing
		// instead of restarting.
		if(Music == AudioDictionary[name])
			return;
		
		if(Music != null)
		{
			if(Music.isPlaying)
				Music.Stop();
		}
		
		// new
		Music = AudioDictionary[name];
		Music.Play();
	}
	
	public void SetMusicVolume(float volume)
	{
		if(Music == null)
			return;
			
		Music.volume = volume;
		// Reached only when a music source is set; with none, Loader's stored music volume is left
		// unchanged too.
		Loader.Instance.MusicVolume = volume;
	}
	
	// sets and plays the effects source
	public void SetEffectsAudioSource(string name)
	{
		if(!AudioDictionary.ContainsKey(name))
			return;
		
		if(Effects == AudioDictionary[name])
			return;
		
		if(Effects != null)
		{
			if(Effects.isPlaying)
				Effects.Stop();
		}
		
		// new
		Effects = AudioDictionary[name];
		Effects.Play();
	}
	
	public void SetEffectsVolume(float volume)
	{
		// remember, rings and explosions need left globally appended too
		foreach(AudioSource source in EffectsList)
		{
			source.volume = volume;
		}

        // Recorded before the null check, so the stored effects volume changes even when no
        // Effects source is set.
        Loader.Instance.EffectsVolume = volume;
		
		if(Effects == null)
			return;

		Effects.volume = volume;
		
	}
	
	
	// sets and plays the interface source
	public void SetInterfaceAudioSource(string name)
	{
		if(!AudioDictionary.ContainsKey(name))
			return;
		
		if(Interface == AudioDictionary[name])
			return;
		
		if(Interface != null)
		{
			if(Interface.isPlaying)
				Interface.Stop();
		}
		
		// new
		Interface = AudioDictionary[name];
		Interface.Play();
	}
	
	public void SetInterfaceVolume(float volume)
	{
		if(Interface == null)
			return;
			
		Interface.volume = volume;
		Loader.Instance.InterVolume = volume;
	}
	
	
	/// <summary>
	/// Works on any named source, whatever the three slots hold, and restarts it from the
	/// beginning; PlayAudioClipIfNotPlaying instead leaves a playing source running.
	/// </summary>
	public void PlayAudioClip(string name)
	{
		if(!AudioDictionary.ContainsKey(name))
			return;
		
		if(AudioDictionary[name].isPlaying)
			AudioDictionary[name].Stop();

		AudioDictionary[name].Play();
	}
	
	public void PlayAudioClipIfNotPlaying(string name)
    {
        if(!AudioDictionary.ContainsKey(name))
			return;
		
		if(AudioDictionary[name].isPlaying)
			return;
		
		AudioDictionary[name].Play();
	}
	
	public void PauseAudioClip(string name)
	{
		if(!AudioDictionary.ContainsKey(name))
			return;
		
		// Only a source that is playing is paused; any other is left as it is.
		if(AudioDictionary[name].isPlaying)
			AudioDictionary[name].Pause();		
	}

	public void StopAudioClip(string name)
	{
		if(!AudioDictionary.ContainsKey(name))
			return;

        if (AudioDictionary[name].isPlaying)
            AudioDictionary[name].Stop();
	}
}
