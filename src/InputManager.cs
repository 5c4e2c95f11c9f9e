using UnityEngine;
using System.Collections.Generic;

//This class handles raycasted input
public class InputManager : MonoBehaviour
{
	/// <summary>
	/// Single instance; the last Awake wins if several exist.
	/// </summary>
	public static InputManager Instance;
	
	public delegate void TouchDownEventHandler(GameObject gObject, Vector3 point);
	public static event TouchDownEventHandler TouchDownEvent;
	
	public delegate void TouchUpEventHandler(GameObject gObject, Vector3 point);
	public static event TouchUpEventHandler TouchUpEvent;
	
	public delegate void TouchStayEventHandler(GameObject gObject, Vector3 point);
	public static event TouchStayEventHandler TouchStayEvent;
	
	public delegate void TouchUpdateEventHandler(GameObject gObject, Vector3 point);
	public static event TouchUpdateEventHandler TouchUpdateEvent;

	public delegate void TouchExitEventHandler(GameObject gObject, Vector3 point);
	public static event TouchExitEventHandler TouchExitEvent;
	
	//Very important!!! - Raycasting will not work on objects not in the touch input layermask
	public LayerMask touchInputMask;
	/// <summary>
	/// Objects hit this frame; compared against the archive to find objects the pointer has left.
	/// </summary>
	private List<GameObject> touchListCurrent = new List<GameObject>();
	private GameObject[] touchListArchive;
	private RaycastHit hit;
	public Camera TheCamera;

	//This sets the current instance of the singleton
	void Awake()
	{
		Instance = this;
	}
	
	//Assigns necessary methods to delegates
	//Uses the camera attached to this object if there is one
	void Start()
	{
		TouchDownEvent += TouchInput_TouchDownEvent;
		TouchUpEvent += TouchInput_TouchUpEvent;
		TouchStayEvent += TouchInput_TouchStayEvent;
		TouchUpdateEvent += TouchInput_TouchUpdateEvent;
		TouchExitEvent += TouchInput_TouchExitEvent;
		// A camera on this object overrides one set in the Inspector.
		if(this.GetComponent<Camera>() != null)
		{
			TheCamera = this.GetComponent<Camera>();
		}else if(TheCamera == null)
		{
			print("Missing Camera");
		}
	}
	
	//Perform raycasts from mouse or touch input
	void Update()
	{
		#region mouse input code
        // Runs on any frame with button 0 held, pressed or released; frames without the button
        // leave the lists unchanged, and so do frames with touches, whose simulated mouse the touch
        // block below already casts.
        if(Input.touchCount == 0 && (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)))
		{
			// Snapshot of last frame's hits, taken before the list is cleared.
			touchListArchive = new GameObject[touchListCurrent.Count];
			touchListCurrent.CopyTo(touchListArchive);
			touchListCurrent.Clear();
			Ray ray = TheCamera.ScreenPointToRay(Input.mousePosition);
			
			// Only colliders in touchInputMask are hit; anything else gets no touch events.
			if(Physics.Raycast( ray, out hit, Mathf.Infinity, touchInputMask))
			{
				GameObject gObject = hit.transform.gameObject;
				touchListCurrent.Add(gObject);
				if(Input.GetMouseButtonDown(0))
				{
					if(TouchDownEvent != null)
					{
						TouchDownEvent(gObject, hit.point);
					}
				}
				if (Input.GetMouseButtonUp(0))
				{
					if(TouchUpEvent != null)
					{
						TouchUpEvent(gObject, hit.point);
					}
				}
				// GetMouseButton is also true on the press frame, so a press sends both Down and
				// Stay.
				if (Input.GetMouseButton(0))
				{
					if(TouchStayEvent != null)
					{
						TouchStayEvent(gObject, hit.point);
					}
				}
			}
			// Anything hit last frame but not this frame gets an exit event.
			foreach(GameObject obj in touchListArchive)
			{
				if(!touchListCurrent.Contains(obj))
				{
					if(TouchExitEvent != null)
					{
						TouchExitEvent(obj, hit.point);
					}
				}
			}
		}
		#endregion
        // Touch raycasts run only on iPhone and Android.
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
		{
			#region touch input code
			if(Input.touchCount > 0)
			{
				touchListArchive = new GameObject[touchListCurrent.Count];
				touchListCurrent.CopyTo(touchListArchive);
				touchListCurrent.Clear();
				// Each finger is cast separately, so one object can appear in the list more than
				// once.
				foreach(Touch touch in Input.touches)
				{
					Ray ray = TheCamera.ScreenPointToRay(touch.position);
					
					if(Physics.Raycast( ray, out hit, Mathf.Infinity, touchInputMask))
					{
						GameObject gObject = hit.transform.gameObject;
						touchListCurrent.Add(gObject);
						if (touch.phase == TouchPhase.Began)
						{
							if(TouchDownEvent != null)
							{
								TouchDownEvent(gObject, hit.point);
							}
						}
						if (touch.phase == TouchPhase.Ended)
						{
							if(TouchUpEvent != null)
							{
								TouchUpEvent(gObject, hit.point);
							}
						}
						if (touch.phase == TouchPhase.Stationary)
						{
							if(TouchStayEvent != null)
							{
								TouchStayEvent(gObject, hit.point);
							}
						}
						if (touch.phase == TouchPhase.Moved)
						{
							if(TouchUpdateEvent != null)
							{
								TouchUpdateEvent(gObject, hit.point);
							}
						}
						// A cancelled touch reports an exit at once rather than waiting for the
						// next frame's comparison.
						if (touch.phase == TouchPhase.Canceled)
						{
							if(TouchExitEvent != null)
							{
								TouchExitEvent(gObject, hit.point);
							}
						}
					}	
				}
				foreach(GameObject obj in touchListArchive)
				{
					if(!touchListCurrent.Contains(obj))
					{
						if(TouchExitEvent != null)
						{
							TouchExitEvent(obj, hit.point);
						}
					}
				}
			}
			#endregion
		}
	}
	
	//Remove the method references from the delegates at the end of the game
	void OnDestroy()
	{
		TouchDownEvent -= TouchInput_TouchDownEvent;
		TouchUpEvent -= TouchInput_TouchUpEvent;
		TouchStayEvent -= TouchInput_TouchStayEvent;
		TouchUpdateEvent -= TouchInput_TouchUpdateEvent;
		TouchExitEvent -= TouchInput_TouchExitEvent;
	}
	
	/// <summary>
	/// Method that handles touch down events
	/// </summary>
	void TouchInput_TouchDownEvent(GameObject gObject, Vector3 point)
	{
		// DontRequireReceiver lets objects without an OnTouchDown method ignore the message
		// quietly.
		gObject.SendMessage("OnTouchDown", point, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Method that handles touch up events
	/// </summary>
	void TouchInput_TouchUpEvent(GameObject gObject, Vector3 point)
	{
		gObject.SendMessage("OnTouchUp", point, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Method that handles touch stay events
	/// </summary>
	void TouchInput_TouchStayEvent(GameObject gObject, Vector3 point)
	{
		gObject.SendMessage("OnTouchStay", point, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Method that handles touch update events
	/// </summary>
	void TouchInput_TouchUpdateEvent(GameObject gObject, Vector3 point)
	{
		gObject.SendMessage("OnTouchUpdate", point, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Method that handles touch exit events
	/// </summary>
	void TouchInput_TouchExitEvent(GameObject gObject, Vector3 point)
	{
		gObject.SendMessage("OnTouchExit", point, SendMessageOptions.DontRequireReceiver);
	}
}
