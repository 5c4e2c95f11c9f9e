using UnityEngine;

public class UpdateLanguage : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{	
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
	
	void OnMouseDown()
	{
		if(!Loader.DataLoaded)
			return;
		
		// Toggles only between languages 0 and 1, and only after data loads, since a change
		// reloads every file.
		Loader.Instance.CurrentLanguage = Loader.Instance.CurrentLanguage == 0 ? 1 : 0;
	}
}
