using UnityEngine;
using System.Collections.Generic;

public class MovingElement : MonoBehaviour {
	public int id;

	/// <summary>
	/// When this is false, teleports leave this object where it is.
	/// </summary>
	public bool canTeleport = true;
	/// <summary>
	/// These are the level elements the mover is currently overlapping, built up through the
	/// trigger callbacks.
	/// </summary>
	private List<LevelElement> enteredElements = new List<LevelElement>();

	// Update is called once per frame
	void Update()
	{
	} // end Update()

	void FixedUpdate()
	{
	} // end FixedUpdate()

	protected void OnFixedUpdate()
	{
	} // end OnFixedUpdate()

	public void Pause( bool pause )
	{
	}

	public void OnTriggerEnter(Collider coll) 
	{
	} // end OnTriggerEnter()

	public void OnTriggerExit(Collider coll)
	{
	} // end OnTriggerExit()

	void OnCollision( LevelElement le )
	{
	} // end OnCollision()

};
