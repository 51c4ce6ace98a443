/*
 * A pickup that makes a character dizzy for its duration in seconds; Character marks it as picked
 * up and later calls PlayPickupAnim.
 */
using UnityEngine;
using System.Collections;

public class DizzyPotion : LevelElement 
{

	public const int DURATION = 5;
	public int duration;

	// Initializing.
	public bool isPickedUp;
	public Animation flare;

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
	
	public override void Init() 
	{
		base.Init();
		
		// Initializing.
		duration = DURATION;
		isPickedUp = false;
	}
	
	public override void LoadHashtable(Hashtable data)
	{
		// The stored angle is negated into the y rotation; without an angle, the potion faces 0.
		if (data.ContainsKey("angle"))
			transform.eulerAngles = new Vector3(0, -int.Parse((string)data["angle"]), 0);
		else
			transform.eulerAngles = new Vector3(0, 0, 0);
	}


	public void PlayPickupAnim()
	{	
		// Disappear immediately.
		animation.Play("pickup");
		// Speed 5 plays the pickup clip five times faster.
		animation["pickup"].speed = 5;
		
		StartCoroutine(_WaitToLiftUp(delegate {
			flare.gameObject.SetActive(false);
		}));
	}
}
