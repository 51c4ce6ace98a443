using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the grid cell and the level elements attached to one block.
/// </summary>
public class Block : MonoBehaviour 
{

	public Grid grid;
	public List<LevelElement> levelElements;

	/// <summary>
	/// The key door this block holds, or null.
	/// </summary>
	public KeyDoor keyDoor
	{
		get
		{
			foreach( LevelElement le in levelElements )
				if( le is KeyDoor )
					return (KeyDoor)le;
			return null;
		}
	}

	/// <summary>
	/// Opens (true) or closes (false) the block's key door: an open door lets characters through.
	/// </summary>
	public void ChangeState( bool open )
	{
		KeyDoor door = keyDoor;
		door.isOpen = open;
		if( door.colliderContainer != null )
			door.colliderContainer.SetActive( !open );
		if( open )
			door.OpenDoor();
		else
			door.CloseDoor();
	}
}
