using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public static class CurrentBundleVersion
{
    public static readonly string version = "0.6.1";   
}

public class ScreenData
{
	/// <summary>
	/// Every section is created up front, so a screen whose XML element is absent still gets a
	/// non-null object.
	/// </summary>
	public Screen_Details_Data DetailsData 	    = new Screen_Details_Data();
	public Screen_MainMenu_Data MainMenuData    = new Screen_MainMenu_Data();
	public Screen_GamePlay_Data GamePlayData    = new Screen_GamePlay_Data();
	public Screen_Language_Data LanguageData    = new Screen_Language_Data();
	public Screen_Pause_Data PauseData          = new Screen_Pause_Data();
	public Screen_Lose_Data LoseData            = new Screen_Lose_Data();
	public Screen_Win_Data WinData              = new Screen_Win_Data();
	public Screen_Options_Data OptionsData      = new Screen_Options_Data();
	public Screen_Question_Data QuestionData    = new Screen_Question_Data();
}

//helper serialisation class
[System.Serializable]
public class Quiz
{
	// have to initialise strings, lists can stay null
	public string Topic;
	
	/// <summary>
	/// Strings start empty instead of null, so a default instance can be serialised without missing
	/// text.
	/// </summary>
	public string ClickCont = string.Empty;
	
	public List<QuizItem> Questions;
	
	public bool Default = true;
	
	public Quiz()
	{
		this.Topic = string.Empty;
	}
	
	public Quiz Initialised()
	{
		this.Questions = new List<QuizItem>();
		this.Questions.Add(new QuizItem().Initialised());
		return this;
	}
}

[System.Serializable]
public class QuizItem
{
	public string Question;
	public List<string> Answers;
	
	// fill in key with 0, 1 ,2
	public int Correct;
	
    public string Information;
	
	public QuizItem()
	{
	}
	
	public QuizItem Initialised()
	{
		this.Question = "???";
		this.Answers  = new List<string>(new string[]{"1", "2","3"});
        this.Information = "...";
		return this;
	}
}

// BIG OL GENERIC LOADER! IT IS A WONDER
public class Loader : MonoBehaviour 
{
	// singelton
	public static Loader Instance;
	
	// External xml files that we're trying to get no the game
	public List<string> FileNames = new List<string>()
	{
		"Level_1.xml",
		"Level_2.xml",
		"Level_3.xml",
		"ScreenData.xml"
	};
	
	// string to language list
	public List<string> StringLanguage = new List<string>()
	{
		"English",
		"Italian",
		"Greek"
	};
	
	// reference to the flags - should be the same number as above
	public List<Texture> Flags;
	
	public delegate void DataLoadedEventHandler();
	public static event DataLoadedEventHandler DataLoadedEvent;
	
	public delegate void LanguageChangedEventHandler(string sLang, int iLang);
	public static event LanguageChangedEventHandler LanguageChangedEvent;
	
	// current language - as we view it
	private int currentLanguage;
	
	/// <summary>
	/// Assigning the current value does nothing; a new value fires LanguageChangedEvent, whose
	/// handler reloads data and goes to the main menu.
	/// </summary>
	public int CurrentLanguage
	{
		get
		{
			return currentLanguage;
		}
		set
		{
			// if there has been no actual change
			if(currentLanguage == value)
				return;
			
			currentLanguage = value;
			
			// fire language changed event
			if(LanguageChangedEvent != null)
			{
				LanguageChangedEvent(StringLanguage[currentLanguage], currentLanguage);
			}
		}
	}
	
	// file-name to string
	public Dictionary<string, string> DataToLoad;
	
	public bool GenerateDefaultXML;
	
    private static bool firstRun = true;
    // after being inst, load the data
	private void Awake()
    {
		// singelton
		Instance = this;
		
		// Preferences are loaded before the handlers subscribe, so restoring the saved language
		// does not reload data twice or switch screens.
		Load_Pref_Data();
		
		DataLoadedEvent += new DataLoadedEventHandler(Loader_DataLoadedEvent);
		LanguageChangedEvent += new Loader.LanguageChangedEventHandler(Loader_LanguageChangedEvent);
		
		// load to-load data
		Load_External_Data();
    }

	void Loader_LanguageChangedEvent (string s, int i)
	{
		Load_External_Data();
		
		// return to main menu
		GameManager.Instance.CurrentScreen = GameManager.Screens.MainMenu;
	}
	
	private void Load_Pref_Data()
	{
		// With no saved value this gives 0, the first entry of StringLanguage.
		CurrentLanguage = PlayerPrefs.GetInt("Language");
		MusicVolume 	= PlayerPrefs.GetFloat("MusicVol", MusicVolume);
		EffectsVolume 	= PlayerPrefs.GetFloat("EffectVol", EffectsVolume);
		InterVolume 	= PlayerPrefs.GetFloat("InterVol", InterVolume);
	}
	
	private void Save_Pref_Data()
	{
		PlayerPrefs.SetInt("Language", CurrentLanguage);
		PlayerPrefs.SetFloat("MusicVol",MusicVolume);
		PlayerPrefs.SetFloat("EffectVol",EffectsVolume);
		PlayerPrefs.SetFloat("InterVol",InterVolume);
		
		PlayerPrefs.Save();
	}
	
	private void Loader_DataLoadedEvent()
	{
		// print confirmation
		print("All external data loaded!");
		
		// deserialise
		Quiz1 = LoadClassFromText<Quiz>(Instance.DataToLoad["Level_1.xml"]);
		Quiz2 = LoadClassFromText<Quiz>(Instance.DataToLoad["Level_2.xml"]);
		Quiz3 = LoadClassFromText<Quiz>(Instance.DataToLoad["Level_3.xml"]);
		
		print("Populated Quiz Data");
		
		// screen data
		ScreenDataText = LoadClassFromText<ScreenData>(Instance.DataToLoad["ScreenData.xml"]);
		
		print("Populated Screen Data");
		
		// Now OK to display
		DataLoaded = true;
	}
	
	public static bool DataLoaded;
	
	public static int DesignWidth = 1280;
	public static int DesignHeight = 768;
	
	// Use this for initialization
	void Start ()
	{
		Load_Pref_Data();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static ScreenData ScreenDataText;
	public static Quiz Quiz1;
	public static Quiz Quiz2;
	public static Quiz Quiz3;
	
	
	// load the data
	public void Load_External_Data()
	{
		// invalidate any loaded data
		DataLoaded = false;
		// Stops the loads still in flight from an earlier language, so they add nothing to this batch.
		StopAllCoroutines();
		// Resets the counter so the event fires once, after every file in this batch has arrived.
		dataLoaded = 0;
		
		// create the dictionary
		DataToLoad = new Dictionary<string, string>();
		
		// for each file - call wait-for-data
		foreach(string fileName in FileNames)
		{
			Get_WWW_Data(fileName);
		}
	}
	
	
	// call function to return data in www
	public void Get_WWW_Data(string fileName)
	{
		// get the full file path
		string filePath = Get_File_Path(fileName);
		
		StartCoroutine(Wait_For_Data(fileName, filePath));
	}
	
	
	// loads external data
	// no errorhandling - assume correct input
	private IEnumerator Wait_For_Data(string fileName, string filePath)
	{
		// load the data into a www object
		WWW www = new WWW(filePath);
		
		// wait until done
		while (!www.isDone)
		{
			yield return null;
		}
		
		// append to the dictionary - don't mind ordering
		DataToLoad.Add(fileName, www.text);
		
		++dataLoaded;
		
		// if all files loaded - fire event
		if(dataLoaded == FileNames.Count && DataLoadedEvent != null)
		{
			DataLoadedEvent();
		}
	}
	
	
	private  int dataLoaded;
	
	// get a full file path
	public string Get_File_Path(string fileName)
	{
		string language = this.StringLanguage[this.CurrentLanguage];
		string filePath = "file:///" + Application.streamingAssetsPath;
		filePath = Path.Combine(filePath, language);
		filePath = Path.Combine(filePath, fileName);
		
		return filePath;
	}
	
	public static T LoadClassFromText<T>(string textValue)
	{        
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        StringReader reader = new StringReader(textValue);
        // skip the first character
        reader.Read();
        XmlTextReader xmlReader = new XmlTextReader(reader);
        // No resolver, so external entities and DTDs in the XML are not fetched.
        xmlReader.XmlResolver = null;
        return (T)serializer.Deserialize(xmlReader);
	}
	
	
	// called when we want to save xml
	public static void SaveData<T>(T o, string path)
	{
		Save(o, Path.Combine(Application.streamingAssetsPath , path));
	}
	
	// save it out
	private static void Save<T>(T o, string path)
	{
		XmlSerializer serialiser = new XmlSerializer(typeof(T));
		// Overwrites any existing file at that path, in UTF-8 with the byte-order mark first, as the
		// data files begin and LoadClassFromText expects.
		using(StreamWriter file = new StreamWriter(path, false, System.Text.Encoding.UTF8))
		{
			serialiser.Serialize(file, o);
		}
	}
	
	public float MusicVolume = 0.5f;
	public float EffectsVolume = 0.5f;
	public float InterVolume = 0.5f;
	
	private void OnDestroy()
	{
		// save player prefs
		Save_Pref_Data();
		
		// unsubscribe to event
		DataLoadedEvent -= new DataLoadedEventHandler(Loader_DataLoadedEvent);
		
		LanguageChangedEvent -= new Loader.LanguageChangedEventHandler(Loader_LanguageChangedEvent);
	}
}
