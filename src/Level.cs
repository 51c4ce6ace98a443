using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Level : MonoBehaviour {

	public enum eLevelStyle{ Style1 = 1, Style2 = 2, Style3 = 3, Style4 = 4, Style5 = 5 };
	public static List<Character> activeCharacters;

	public string name;
	public string password;
	public Dictionary<int,int> physObjProp;
	public int hasTaskKey = 0;
	public int isFullDark;

	[HideInInspector]
	public LevelMission mission;
	[HideInInspector]
	public LevelMission mission2;

	public int id;
	public int reqLevelId;
	public eLevelStyle style;

	public int width;
	public int height;
	public int timeLimit;
	public int pacRescue;

	/// <summary>
	/// The side of a block in world units: grid coordinates times 4.
	/// </summary>
	public static readonly int blockSize = 4;
	public Transform blockContainer;
	public List<List<Block>> rows;
	public List<AnimatedElement> animatedElements;
	public List<MovingElement> movingElements;
	public List<Darkness> originalDarknesses;
	public List<PacDot> pacdots;
	public List<PacDot> yellowPacdots;
	public List<Ghost> ghosts;
	public List<Door> doors;
	public List<DizzyPotion> dizzyPotions;
	public List<Blockad> blockads;
	public List<Laser> lasers;
	public List<Neander> neanders;
	public Fruit orange;
	public Fruit banana;
	public int[][] ghostPathMap;
	public List<LevelElement> elements;

	[HideInInspector]
	public bool isPaused;

	public void Import( LevelSaveData saveData )
	{
	}

	void LoadHashtable(Hashtable data)
	{
	} // end LoadHashtable()

	void OptimizePacdots()
	{
	} // end OptimizePacdots()

	void SetStaticColliders( GameObject root, bool stat )
	{
	} // end SetStaticColliders()

	void RepaintWalls()
	{
	} // end RepaintWalls()

	public void CreateBorders()
	{
	} // end CreateBorders()

	void InitGhostPathMap()
	{
	} // end InitGhostPathMap()

	public void BakeWalls()
	{
	} // end BakeWalls()

	public void SetMovingElementDrag(float drag)
	{
	}

	public void SetMinMaxDrag(float min, float max)
	{
	}

	public void OptimizeMovingWalls()
	{
	} // end OptimizeMovingWalls()

	public void BakeAnimatedObjects()
	{
	} // end BakeAnimatedObjects()

	public void SetTeleportPairs()
	{
	} // end SetTeleportPairs()

	public void OpenDoor()
	{
		// Every door in the level opens together; an empty list does nothing.
		for( int i=0; i<doors.Count; i++ )
		{
			doors[i].OpenDoor();
		} // end for i
	}

	public void CloseDoor()
	{
		for( int i=0; i<doors.Count; i++ )
		{
			doors[i].CloseDoor();
		} // end for i
	}

	public void SetGhostFleeState(bool b)
	{
	} // SetGhostFleeState()

	public void SetGhostWakeUp()
	{
	} // SetGhostWakeUp()

	public void EnableCharacterPowerpelletCharge()
	{
		foreach( Character c in activeCharacters )
			c.EnablePowerPelletCharge();
	} // EnableCharacterPowerpelletCharge()

	/////////////////////////  Editor stuff  /////////////////////////
	[ContextMenu("CreateBlocks")]
	public void CreateBlocks()
	{
	} // end CreateBlocks()

	[ContextMenu("SendToServer")]
	public void SendToServer()
	{
	} // end SendToServer()

	[ContextMenu("AddToMapList")]
	public void DebugLevel()
	{
	} // end DebugLevel()

	/// <summary>
	/// These are the event kinds a handler can be attached to through SetLevelEvent.
	/// </summary>
	public enum eLevelEvent
	{
		onPacDotPickup,
		onPacDie,
		onPacEscape,
		onEatGhost,
		onKeyPickup,
		onBlokkaChange,
		onDrakoBulletHit, 
		onPookaCollide,
		onPookaExplode, 
		onEatFruitOrange, 
		onEatFruitBanana, 
		onMissionTaskKey
	};

	public void SetLevelEvent( Action<LevelElement> eventF, eLevelEvent eventType )
	{
	} // end SetLevelEvent()

	////////////////////////
	// __Level Events__ //

	public void OpenDoor( Key key ) 
	{
		// Reopening runs as a coroutine, so the door state changes over later frames rather than
		// within this call.
		StartCoroutine( ReaddColliders( key ) );
	}

	/// <summary>
	/// Opens again, a frame later, the blocks holding a key door of the key's colour.
	/// </summary>
	IEnumerator ReaddColliders( Key key )
	{
		yield return null;
		foreach( List<Block> row in rows )
			foreach( Block block in row )
				if( block.keyDoor != null && block.keyDoor.DoorColor == key.DoorColor )
					block.ChangeState( true );
	} // end ReaddColliders()

	public void CloseDoor( KeyDoor.eDoorColor color )
	{
		foreach( List<Block> row in rows ) 
		{
			foreach( Block block in row ) 
			{ 
				// Only blocks holding a key door of the given color are closed; plain blocks have
				// a null keyDoor and are skipped.
				if( block.keyDoor != null && block.keyDoor.DoorColor == color )
				{ block.ChangeState( false );}
			}
		}
	}

	public void RemoveEscapedCharacterFromDoor( Character c )
	{
	} // end RemoveEscapedCharacterFromDoor()

	////////////////////////////
	//__REPLAY FUNCTIONS__//
	public void ReplayStart()
	{
		List<LevelElement>.Enumerator ie;

		ie = elements.GetEnumerator();
		while( ie.MoveNext() )
		{
			ie.Current.StartReplay();
		} // end while

		// Replay hands control to the recorded elements, so the live character leaves the active
		// list until ReplayEnd adds its replacement back.
		activeCharacters.Remove( Game.singleton.character );
	}

	public void ReplayEnd()
	{
		List<LevelElement>.Enumerator ie;
		GameObject c;

		// Without a game singleton there is no character to rebuild, so the elements are not told
		// the replay ended either.
		if( Game.singleton == null )
		{
			return;
		}

		ie = elements.GetEnumerator();
		while( ie.MoveNext() )
		{
			ie.Current.EndReplay();
		} // end while

		// A fresh character of the same element type replaces the one used before the replay, and
		// the camera is retargeted onto it.
		c = PrefabManager.InstantiateCharacter( Game.singleton.character.type );
		// The element type is copied explicitly onto the new instance after it is instantiated.
		c.GetComponent<Character>().type = Game.singleton.character.type;
		Game.singleton.character = c.GetComponent<Character>();
		Game.singleton.character.Init();
		Game.singleton.character.SetLive( true );
		Game.singleton.SetCameraTarget( Game.singleton.character.transform, true );

		// This pairs with the removal in ReplayStart, so each replay cycle leaves the character in
		// the active list exactly once.
		activeCharacters.Add( Game.singleton.character );
	}

	public void ReplayRollback( float time )
	{
		List<LevelElement>.Enumerator ie;

		ie = elements.GetEnumerator();
		while( ie.MoveNext() )
		{
			ie.Current.RollbackReplay( time );
		} // end while
	}

	public void Pause( bool pause )
	{
		// Pausing is passed to every element, and each one turns its colliders off or back on.
		foreach( LevelElement le in elements )
		{
			le.Pause( pause );
		}
	}

}
