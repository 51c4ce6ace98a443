using UnityEngine;
using System.Collections;



/// <summary>
/// Grid holds a tile position as whole-number column and row.
/// </summary>
[System.Serializable]
public class Grid{
	public int x, y;
	public Grid( int x, int y )
	{
		this.x = x;
		this.y = y;
	} // end Grid()
}

/// <summary>
/// This is the base for every placeable board item. Subclasses must supply editor-mode visuals and
/// may say which element types may share their tile; by default none may.
/// </summary>
public abstract class LevelElement : MonoBehaviour {
	/// <summary>
	/// Each family of types begins at a fixed base value, such as 100, 200 or 300. Stored levels
	/// may refer to these numbers, so existing values should keep their positions.
	/// </summary>
	public enum eElementType {
		None = 0,
		
		Character_Friend_PacMan = 100,
		Character_Friend_Ordinary,
		Character_Friend_Fat,
		Character_Friend_GlowMan,
		Character_Friend_Magnet,
		Character_Friend_PetitPac,
		Character_Friend_Strong,
		Character_Friend_Pooka,
		Character_Friend_Blokka,
		Character_Friend_Ghost,
		Charecter_Friend_Rubber,
		Character_Friend_Painter,
		Character_Friend_MAX,
		
		Character_Enemy_Ghost_Blue = 200,
		Character_Enemy_Ghost_Orange,
		Character_Enemy_Ghost_Pink,
		Character_Enemy_Ghost_Red,
		Character_Enemy_Drako,
		Character_Enemy_NeanderPac,
		
		Wall_Turner_1 = 300,
		Wall_Turner_2,
		Wall_Turner_3,
		Wall_Turner_4,
		Wall_Turner_5,
		Wall_Single,
		Wall_Single_End,
		Wall_Double,
		Wall_Circle,
		Wall_Corner_1,
		Wall_Corner_2,
		Wall_U,
		Wall_Single_End2,
		Wall_Turner_6,
		Wall_Turner_7,
		Wall_Turner_8,
		Wall_Atlo_1,
		Wall_Atlo_2,
		Wall_Atlo_3,
		Wall_Atlo_4,
		Wall_Atlo_5,
		Wall_Atlo_6,
		Wall_Atlo_7,
		Wall_Fordito_9,
		Wall_Fordito_10,
		Wall_Fordito_11,
		Wall_T_1,
		Wall_T_2,
		Wall_T_3,
		Wall_T_4,
		Wall_T_5,
		Wall_T_6,
		Wall_Negyzet,
		Wall_T_7,
		Wall_T_8,
		Wall_II_End_1,
		Wall_II_End_2,
		Wall_MAX,
		
		Wall_Blockad = 500,
		
		Yellow_Dot = 2000,
		Power_Pellet,
		
		Escape_Door = 2010,
		Escape_Door_Invert,
		
		Key_Door = 2050,
		Key,
		
		Teleport = 2100,
		TeleportInside,
		
		Laser = 2201,
		Laser2,
		
		DrakoBullet = 2300,
		
		Neander = 2400,
		
		DizzyPotion = 2500,
		
		Fruit_Orange = 2600,
		Fruit_Banana,
		
		MissionTaskKey = 2700,
		PaintDrop = 2710,

		Escalator = 3000,
		ImpacktDisk,

		LampInvisible = 3500,
		Lamp,
		
		MAX	= 3502,

		friend = 4000,
		BOSS,
		GOAL
	}
	public eElementType type;
	/// <summary>
	/// The element's kind, a Master.LevelElementType or Master.CharacterType number set in the
	/// prefab.
	/// </summary>
	public int iid;
	public Grid grid;
	public int rotation;
	
	public PackedSprite sprite;
	
	public GameObject colliderContainer;

	public bool isReplayable = false;
	protected bool isReplaying = false;
	float lastReplayDataRemoved;
	bool hadColliderBeforeReplay = false;

	protected bool paused = false;

	/// <summary>
	/// An element that is no longer available (taken, eaten, spent) is left alone by contacts.
	/// </summary>
	public bool IsAvailable { get; set; } = true;

	public virtual void SetLive( bool live )
	{
	} // end SetLive()

	/// <summary>
	/// Waits while the element's lift animation plays, then runs onLifted.
	/// </summary>
	protected IEnumerator _WaitToLiftUp( System.Action onLifted )
	{
		yield return null;
		while( animation != null && animation.isPlaying )
			yield return null;
		onLifted();
	} // end _WaitToLiftUp()

	public void SetColliders()
	{
	} // end SetColliders()

	public virtual void LoadHashtable( Hashtable data ){}

	public virtual void Init(){}

	public void SetPosition( Level level )
	{
	} // end SetPosition()

	public virtual void SetRotation()
	{
	} // end SetRotation()

	public abstract void SetEditorMode();
	
	public virtual bool AllowOnSameTile( eElementType eType ) { return false; }

	public virtual void OnLevelStarted(){}

	public void ShowParticle( ParticleSystem prefab_particle, bool behind, float lifeTime )
	{
	} // end ShowParticle

	protected virtual void OnUpdate()
	{
	} // end OnUpdate()

	void SaveReplayData()
	{
	} // end SaveReplayData()

	void RemoveOldReplayData()
	{
	} // end RemoveOldReplayData()

	public virtual void Pause( bool pause )
	{
		this.paused = pause;

		// Pausing hides the colliders so nothing triggers contacts while the game is paused;
		// unpausing shows them again whatever their earlier state was.
		if( pause && colliderContainer != null )
		{
			colliderContainer.SetActive( false );
		}
		else if( !pause && colliderContainer != null )
		{
			colliderContainer.SetActive( true );
		}
	}

	public virtual void StartReplay()
	{
		isReplaying = true;
		if( colliderContainer != null )
		{
			// The collider state before replay is remembered so that EndReplay re-enables only
			// colliders that were active to begin with.
			hadColliderBeforeReplay = colliderContainer.activeSelf;
			colliderContainer.SetActive( false );
		}
	}

	public virtual void EndReplay()
	{
		isReplaying = false;
		// A collider that was already off when replay started stays off afterwards.
		if( hadColliderBeforeReplay && colliderContainer != null )
		{
			colliderContainer.SetActive( true );
		}
	}

	public void RollbackReplay( float timeRollbackTo )
	{
	} // end RollbackReplay
};
