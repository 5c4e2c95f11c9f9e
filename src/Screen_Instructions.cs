/*
 * Instructions screen that adds no drawing or input of its own; GenericScreen draws the background
 * and handles the click through to GoToOnMouseDown.
 */
using UnityEngine;

public class Screen_Instructions: GenericScreen 
{
	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		// Set before base.Start here, unlike the other screens, but GenericScreen.Start never
		// reads ThisScreen, so the order does not matter.
		ThisScreen=GameManager.Screens.Instructions;
		base.Start ();
		
	}

	protected override void Update ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.Update ();
	}
	
	protected override void OnCustomInput ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.OnCustomInput ();
	}

	protected override void OnGUI ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.OnGUI ();
	}

	protected override void OnCustomGUI ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;
	
		base.OnCustomGUI ();

	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
