using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelTextures
{
	public List<Texture2D> Textures;
}

// scrolls the background down and swaps its textures per level
public class BackManager : MonoBehaviour 
{
	public static BackManager Instance;
	public List<GameObject> BackgroundObjects;
	public List<Texture2D> Defaults;
	
	
	// Scrolling
	public float ScrollSpeed 	= 4f;
	public float EndPosition 	= -10f;
	public float StartPosition	= 20f;
	
	public float BackgroundWidth;
	public float BackgroundHeight;
	
	public float Level1Speed 	= 4;
	public float Level2Speed	= 6;
	public float Level3Speed	= 8;
	
	/// <summary>
	/// Indexed by Player.Level - 1, so entry 0 serves level 1.
	/// </summary>
	public List<LevelTextures> LevelTextures;
	/// <summary>
	/// Indexed by Player.Level - 2, because level 1 has no transition; level 2 uses entry 0.
	/// </summary>
	public List<Texture2D> Transitions;
				
	/// <summary>
	/// Index of the texture shown last, kept so the next pick differs from it when a level has more
	/// than one.
	/// </summary>
	private int lastTexture;
	private int currentLevel;
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(Player.Instance.FinishingLine != null)
		{
			Player.Instance.FinishingLine.transform.position = new Vector3(0.0f,Player.Instance.LevelLength, 0.0f);
		}
	
		Defaults = new List<Texture2D>();
		
		for(int i = 0 ; i < BackgroundObjects.Count ; ++i)
		{
			// Captures each background's starting texture in list order, so
			// ResetTexturesToDefaults can restore it by the same index.
			Defaults.Add(BackgroundObjects[i].GetComponentInChildren<Renderer>().materials[0].GetTexture("_MainTex") as Texture2D);
		}
		
		ScrollSpeed = Level1Speed;
	}
	
	public void ResetTexturesToDefaults()
	{
		for(int i = 0 ; i < BackgroundObjects.Count ; ++i)
		{
			Texture2D text = Defaults[i];
				
			BackgroundObjects[i].GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", text);
		}
		
		// Zero matches no level, so the next wrap after a reset shows the transition for any level
		// above 1.
		currentLevel = 0;
		if(Player.Instance.FinishingLine != null)
		{
			Player.Instance.FinishingLine.transform.position = new Vector3(0.0f,Player.Instance.LevelLength, 0.0f);
		}
		if(Player.Instance.StartingLine != null)
		{
			Player.Instance.StartingLine.transform.position = new Vector3(0.0f,20.0f, 0.0f);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scrolling stops on every screen other than GamePlay, which also freezes the potholes and
		// lines tied to ScrollSpeed.
		if(GameManager.Instance.CurrentScreen != GameManager.Screens.GamePlay)
			return;
		
		// move the backgroudn down
		float distance = ScrollSpeed * Time.deltaTime;
		for(int i = 0 ; i < BackgroundObjects.Count ; ++i)
		{
			float y = BackgroundObjects[i].transform.position.y - distance;
			
			// if we have fallen off the bottom
			if(y <= EndPosition)
			{
				// Move it back to the top
				y += 30.0f;
				
				// fiddle with the textures
				UpdateLevelTexture(BackgroundObjects[i]);
			}
			
			// X and Z are forced to zero, so any offset set on a background is lost once it
			// scrolls.
			BackgroundObjects[i].transform.position = new Vector3(0.0f,y,0.0f);
		}
		
		if(Player.Instance.StartingLine != null)
		{
			// do the same for the starting line
			float slY = Player.Instance.StartingLine.transform.position.y - distance;
			Player.Instance.StartingLine.transform.position = new Vector3(0.0f, slY, 0.0f);
		}
		
		if(Player.Instance.FinishingLine != null)
		{
			// do the same for the finishing line
			float flY = Player.Instance.FinishingLine.transform.position.y - distance;
			Player.Instance.FinishingLine.transform.position = new Vector3(0.0f, flY, 0.0f);
		}
	}
	
	// Update the backgrounds texture based on if were on a new level
	private void UpdateLevelTexture(GameObject background)
	{
		// if we need to do a new transition
		if(currentLevel != Player.Level && (Player.Level != 1))
		{
			// Texture
			Texture2D texture = Transitions[Player.Level - 2];
			
			// change the texture
			background.GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", texture);
			currentLevel = Player.Level;
		}
		else
		{
			// Null check
			if(LevelTextures == null)
				return;
			
			// Returns when the level has no texture set; for example level 3 with only two sets
			// keeps the current texture.
			if(LevelTextures.Count < Player.Level)
				return;
			
			if(LevelTextures[Player.Level - 1] == null)
				return;
			
			if(LevelTextures[Player.Level - 1].Textures == null)
				return;
		
			int count = LevelTextures[Player.Level - 1].Textures.Count;
			if(count == 0)
				return;
		
			// get a new texture
			int next = count > 1 ? lastTexture : 0;
			// With one texture, the loop is skipped and index 0 is used; with more, it retries
			// until the pick differs from lastTexture.
			while (count > 1 && next == lastTexture)
			{
				next  = Random.Range(0, count);	
			}
	
			Texture2D texture = LevelTextures[Player.Level - 1].Textures[next];
			
			lastTexture = next;
			
			// change the texture
			background.GetComponentInChildren<Renderer>().materials[0].SetTexture("_MainTex", texture);
		}
	}
}
