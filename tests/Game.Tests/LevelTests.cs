/*
 * Exercises level elements that act over time or on level-wide commands: exit doors, key doors,
 * drako shooters, lasers, moving platforms, pause and replay, and the chasing-ghost sound. Each
 * test resets the Scene and builds elements with El, or with a Make helper that wires the child
 * parts the element touches. It registers any resource prefabs through Prefab, then starts the
 * level through StartLevel, which adds a MediaManager and returns the scene's Level. Time advances
 * with Player.Step and Player.Run, and the tests assert on the resulting positions, play counts
 * and active flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Doors, keys, drako, laser, platforms, pause, replay, sound.</summary>
[Collection( "Player" )]
public class LevelTests
{
	/// <summary>
	/// Reads the arguments as key, value pairs, so Ht("angle", "90", "firerate", "1") holds two
	/// entries. An odd count makes the last key read past the end and throw
	/// IndexOutOfRangeException.
	/// </summary>
	static Hashtable Ht( params object[] kv )
	{
		Hashtable ht = new Hashtable();
		for( int i = 0; i < kv.Length; i += 2 )
			ht[kv[i]] = kv[i + 1];
		return ht;
	}

	static GameObject Prefab( string path, params System.Type[] types )
	{
		// Creates an object with the given components and registers it under path, so code that
		// loads that resource path receives it.
		GameObject go = new GameObject( path, types );
		Resources.Register( path, go );
		return go;
	}

	static T El<T>( string name, float x = 0 ) where T : LevelElement
	{
		// An element of kind 0 at (x, 0, 0).
		return Example.MakeElement<T>( name, 0, Vector3.right * x );
	}

	static T Add<T>( Component parent, string name = "Child" ) where T : Component
	{
		return Scene.Child<T>( parent, name );
	}

	static Level StartLevel( LevelSaveData lsd, params LevelElement[] elements )
	{
		Scene.Make<MediaManager>( "Media" );
		// A null lsd becomes empty save data.
		Scene.StartLevel( lsd ?? new LevelSaveData(), 3, 3, elements );
		return Object.FindObjectOfType<Level>();
	}

	/// <summary>
	/// A door with the parts its tests read. The pacman sprite's bounds are 100 wide and the escape
	/// checks read their xMin; the exit trigger sits 4 units left of the door.
	/// </summary>
	static Door MakeDoor( float x )
	{
		Door d = El<Door>( "Door", x );
		d.pacman = Add<PackedSprite>( d );
		d.pacman.pixelBounds = new Rect( 0, 0, 100, 10 );
		d.shine = Add<MeshRenderer>( d ).gameObject;
		d.exitTrigger = Add<BoxCollider>( d );
		d.exitTrigger.transform.position = Vector3.right * ( x - 4 );
		d.heaven = Add<MeshRenderer>( d ).gameObject;
		d.fireworks = new List<Firework> { Add<Firework>( d ), Add<Firework>( d ) };
		d.fireworks.ForEach( f => f.gameObject.AddComponent<ParticleSystem>() );
		PackedSprite pipe = d.ps_escaped_pipe = Add<PackedSprite>( d );
		pipe.gameObject.AddComponent<AudioSource>();
		pipe.gameObject.AddComponent<Animation>().AddClip( new AnimationClip(), "escape" );
		return d;
	}

	static Character Escaped()
	{
		// A character on an inactive object, handed to the door's escape counter.
		return new GameObject( "Pac", typeof( Character ) ) { active = false }.GetComponent<Character>();
	}

	[Fact]
	public void ExitDoorCountsOnceCelebratesLightsAndTurns()
	{
		Scene.Reset();
		Door d = MakeDoor( 0 ), c = MakeDoor( 20 );
		Level level = StartLevel( null, d, c );
		// The level's door list is set by hand after StartLevel so OpenDoor reaches both doors.
		level.doors = new List<Door> { d, c };
		Player.Step();
		Character a = Escaped(), b = Escaped();
		// With a maximum of 2, adding a twice counts it once: xMin is 50 and no firework has
		// played. Adding b reaches the maximum, and over 21 s each firework plays 20 times.
		d.SetEscapedPacsMax( 2 );
		d.AddEscapedPacMan( a );
		d.AddEscapedPacMan( a );
		Assert.True( d.pacman.pixelBounds.xMin == 50 && d.fireworks[0].particleSystem.playCount == 0 );
		d.AddEscapedPacMan( b );
		Player.Run( 21 );
		Assert.True( d.fireworks.All( f => f.particleSystem.playCount == 20 ) );
		d.RemoveEscapedPacMan( b );
		Assert.Equal( 25, d.pacman.pixelBounds.xMin );
		// Raising the maximum to 20 and adding nine more should put xMin at 262.
		d.SetEscapedPacsMax( 20 );
		for( int i = 0; i < 9; i++ )
			d.AddEscapedPacMan( Escaped() );
		Assert.Equal( 262, d.pacman.pixelBounds.xMin );

		level.OpenDoor();
		Assert.True( d.shine.activeSelf && c.shine.activeSelf );
		// Closing d alone leaves c's shine lit. It moves left from 20 to 16, the spot of c's exit
		// trigger, and has faded below 0.1 alpha after 8 s.
		d.CloseDoor();
		Player.Run( 1 );
		Assert.True( !d.shine.activeSelf && c.shine.activeSelf && c.shine.transform.position.x < 20 );
		Player.Run( 7 );
		Assert.True( c.shine.transform.position.x == 16 && c.shine.renderer.material.color.a < 0.1f );

		d.PacmanEscaped( true );
		Assert.True( d.ps_escaped_pipe.playingAnim == 0 && d.ps_escaped_pipe.audio.isPlaying );
		Player.Run( 1.1f );
		Assert.False( d.ps_escaped_pipe.gameObject.activeSelf );
		// A door yawed by 90 should give its heaven a local x angle of 270 after SetRotation.
		d.transform.Rotate( 0, 90, 0 );
		d.SetRotation();
		Assert.Equal( 270, d.heaven.transform.localEulerAngles.x, 1 );
	}

	static KeyDoor MakeKeyDoor( string color, List<Block> row )
	{
		// The door's colour comes from the doorid entry. Each door also gets its own Block in row,
		// listing the door as its element, which the level reaches through level.rows.
		KeyDoor d = El<KeyDoor>( "KeyDoor" );
		d.sprites = new List<PackedSprite> { Add<MeshRenderer>( d ).gameObject.AddComponent<PackedSprite>() };
		d.bats = Add<ParticleSystem>( d );
		d.openParticle = Add<ParticleSystem>( d );
		d.colliderContainer = Add<BoxCollider>( d ).gameObject;
		d.originalDarknesses = new List<Darkness> { Add<MeshRenderer>( d ).gameObject.AddComponent<Darkness>() };
		d.LoadHashtable( Ht( "doorid", color ) );
		row.Add( Scene.Make<Block>( "Block" ) );
		row.Last().levelElements = new List<LevelElement> { d };
		return d;
	}

	[Fact]
	public void KeyDoorsFollowTheKeyColour()
	{
		Scene.Reset();
		List<Block> row = new List<Block>();
		KeyDoor red1 = MakeKeyDoor( "1", row ), red2 = MakeKeyDoor( "1", row ), blue = MakeKeyDoor( "0", row );
		Key redKey = El<Key>( "Key" );
		redKey.sprites = new List<PackedSprite> { Add<MeshRenderer>( redKey ).gameObject.AddComponent<PackedSprite>() };
		// The blue key is cloned before either LoadHashtable, so both keys carry the same sprite
		// setup and differ only in doorid.
		Key blueKey = Object.Instantiate( redKey );
		redKey.LoadHashtable( Ht( "doorid", "1" ) );
		blueKey.LoadHashtable( Ht( "doorid", "0" ) );
		Level level = StartLevel( null, red1, red2, blue, redKey, blueKey );
		level.rows = new List<List<Block>> { row };
		foreach( LevelElement e in new LevelElement[] { red1, redKey, blue } )
			Assert.Equal( e == blue ? 0.5f : 0.375f, e.GetComponentsInChildren<MeshRenderer>()[0].material.mainTextureOffset.y );

		Transform dark = red1.originalDarknesses[0].transform;
		// The darkness starts at zero scale with the bats hidden. ShowRoomDarkness grows it to
		// full scale within 0.8 s and plays the bats. HideRoomDarkness brings it to about half,
		// 0.4 to 0.6, after 0.26 s.
		Player.Run( 0.6f );
		Assert.True( dark.localScale == Vector3.zero && !red1.bats.gameObject.activeSelf );
		red1.ShowRoomDarkness();
		Player.Run( 0.8f );
		Assert.True( red1.bats.isPlaying && dark.localScale == Vector3.one );
		red1.HideRoomDarkness();
		Player.Run( 0.26f );
		Assert.InRange( dark.localScale.x, 0.4f, 0.6f );

		// Opening with the red key opens both red doors, plays their open particles and hides
		// their colliders, leaving blue shut. CloseDoor(eRed) reverses all of that for the red
		// pair.
		level.OpenDoor( redKey );
		Player.Step();
		Assert.True( red1.isOpen && red2.isOpen && !blue.isOpen && red2.openParticle.isPlaying && !red2.colliderContainer.activeSelf );
		level.CloseDoor( KeyDoor.eDoorColor.eRed );
		Assert.False( red1.isOpen || red2.isOpen || red2.openParticle.isPlaying || !red1.colliderContainer.activeSelf );
		level.OpenDoor( blueKey );
		Player.Step();
		Assert.True( blue.isOpen && blue.openParticle.isPlaying && !red1.isOpen && !red2.isOpen );
	}

	[Fact]
	public void DrakoFiresWhenDirectedAndItsBulletKnocksOut()
	{
		Scene.Reset();
		// Resources the drako code loads by path; the bullet prefab is a trigger with a smoke
		// child.
		Prefab( "Particles/WallAura", typeof( ParticleSystem ) );
		Prefab( "Level/LaserRoot" );
		GameObject bullet = Prefab( "Level/DrakoBullet", typeof( DrakoBullet ) );
		bullet.AddComponent<BoxCollider>().isTrigger = true;
		bullet.GetComponent<DrakoBullet>().smoke_prefab = Add<MeshRenderer>( bullet.transform ).gameObject;
		Drako drako = El<Drako>( "Drako" ), idle = El<Drako>( "Idle", 50 ), unrated = El<Drako>( "Unrated", 100 );
		// drako fires at angle 180 and rate 1. idle gets angle 90, expected as a yaw of 270, and
		// never a fire direction; unrated gets a direction but no hashtable.
		drako.LoadHashtable( Ht( "angle", "180", "firerate", "1" ) );
		idle.LoadHashtable( Ht( "angle", "90", "firerate", "1" ) );
		Assert.Equal( 270, idle.transform.eulerAngles.y, 1 );
		Character pac = Example.MakeCharacter( new Vector3( 6, 0, 0 ) );
		StartLevel( null, drako, idle, unrated, pac );
		drako.SetFireDirection( Drako.eFireDirection.left );
		unrated.SetFireDirection( Drako.eFireDirection.left );

		// At 1.1 s drako holds one child and no bullet exists. By 1.5 s a bullet has appeared; 0.3
		// s later it is past the character at x = 6, still on z = 0, and the character is knocked
		// out.
		Player.Run( 1.1f );
		Assert.True( drako.transform.childCount == 1 && Object.FindObjectOfType<DrakoBullet>() == null );
		Player.Run( 0.4f );
		DrakoBullet shot = Object.FindObjectOfType<DrakoBullet>();
		Player.Run( 0.3f );
		Assert.True( shot.transform.position.x > 6 && Mathf.Abs( shot.transform.position.z ) < 0.01f && !pac.gameObject.activeSelf );
		Player.Run( 1.8f );
		// At 3.6 s two bullets are in the scene and idle still holds no child.
		Assert.True( Object.FindObjectsOfType( typeof( DrakoBullet ) ).Length == 2 && idle.transform.childCount == 0 );
	}

	static Laser MakeLaser( string color, GameObject spark )
	{
		// A laser at x = 4 with three textures and one spark prefab; the lasercolor entry sets its
		// colour.
		Laser l = El<Laser>( "Laser", 4 );
		l.gameObject.AddComponent<AudioSource>();
		l.line = Add<LineRenderer>( l );
		l.line.gameObject.AddComponent<LaserLineScaler>();
		l.sparks = new GameObject[] { spark };
		l.textures = new List<Texture2D> { new Texture2D(), new Texture2D(), new Texture2D() };
		l.LoadHashtable( Ht( "angle", "90", "lasercolor", color ) );
		return l;
	}

	[Fact]
	public void LaserFiresSleepsAndMutes()
	{
		Scene.Reset();
		Scene.Make<ObjectPopManager>( "Pop" );
		Prefab( "Level/LaserRoot", typeof( ParticleSystem ) );
		GameObject spark = Player.Prefab( new GameObject( "Spark", typeof( SawSpark ) ) );
		Laser l = MakeLaser( "1", spark ), other = MakeLaser( "2", spark );
		StartLevel( null, l, other );
		// Steps until the first laser sound, for at most 110 steps.
		for( int i = 0; i < 110 && l.audio.playCount == 0; i++ )
			Player.Step();
		ParticleSystem smoke = l.GetComponentInChildren<ParticleSystem>();
		LineRenderer ray = Object.FindObjectOfType<SawSpark>().GetComponentInChildren<LineRenderer>();
		Assert.True( l.line.gameObject.activeSelf && l.audio.isPlaying && smoke.gameObject.activeSelf );
		// The ray ends at (4, 0, -100), 100 units along -z from the laser. Colour 1 plays at pitch
		// 1.1 and colour 2 at 1.2, and the line texture scrolls with an offset of -Time.time.
		Assert.True( ray.positions[1] == new Vector3( 4, 0, -100 ) && Mathf.Approximately( l.audio.pitch, 1.1f ) );
		Assert.Equal( -Time.time, l.line.material.mainTextureOffset.x );

		// Sounds come about once a second: still 1 after 0.9 s, 2 after 1.1 s, 4 after 3.2 s.
		Player.Run( 0.9f );
		Assert.Equal( 1, l.audio.playCount );
		Player.Run( 0.2f );
		Assert.Equal( 2, l.audio.playCount );
		Player.Run( 2.1f );
		Assert.Equal( 4, l.audio.playCount );
		Assert.True( other.audio.playCount >= 2 && Mathf.Approximately( other.audio.pitch, 1.2f ) );
		// Muting stops the sound and hides the smoke; with life 0 no further sound plays over 3 s.
		l.MuteLaser( true );
		Assert.False( l.audio.isPlaying || smoke.gameObject.activeSelf );
		l.SetLife( 0 );
		Player.Run( 3 );
		Assert.Equal( 4, l.audio.playCount );
	}

	[Fact]
	public void LaserFiresOnWithoutAMediaManagerAndRemovesItsSparks()
	{
		Scene.Reset();
		Scene.Make<ObjectPopManager>( "Pop" );
		Prefab( "Level/LaserRoot", typeof( ParticleSystem ) );
		Laser l = MakeLaser( "1", Player.Prefab( new GameObject( "Spark", typeof( SawSpark ) ) ) );
		// Started without the helper, so no MediaManager exists; the laser should still spawn a
		// spark and remove it within 2 s.
		Scene.StartLevel( new LevelSaveData(), 3, 3, l );
		for( int i = 0; i < 110 && Object.FindObjectOfType<SawSpark>() == null; i++ )
			Player.Step();
		SawSpark first = Object.FindObjectOfType<SawSpark>();
		Assert.True( first != null );
		Player.Run( 2 );
		Assert.True( first == null );
	}

	static Transform Platform( string type, int block )
	{
		// The AnimatedElement is a child of a new Platform object, whose transform is returned.
		// The hashtable sets the motion type, a bound of 2, a speed of 50 and the given row-0
		// block to carry. Returns null when no block index was kept.
		AnimatedElement ae = Add<AnimatedElement>( new GameObject( "Platform" ).transform );
		ae.LoadHashtable( Ht( "type", type, "motionBoundMax", "2", "speed", "50", "blockIndexes", new LevelBlockData { row0 = new[] { block } } ) );
		return ae.blockIndexes.Count == 0 ? null : ae.transform.parent;
	}

	[Fact]
	public void PlatformsTurnAtBoundsCarryingBlocks()
	{
		Scene.Reset();
		Wall w0 = El<Wall>( "W0" ), w1 = El<Wall>( "W1" );
		// Each wall's grid places it at the block the platforms name.
		w0.grid = new Grid( 1, 2 );
		w1.grid = new Grid( 0, 1 );
		LevelSaveData lsd = new LevelSaveData();
		// Version 1 is in the save data while the two platforms load; with version 0 the same
		// block index is expected not to be kept, so Platform returns null.
		lsd.version = 1;
		StartLevel( lsd, w0, w1 );
		Transform h = Platform( "0", 0 ), v = Platform( "1", 1 );
		lsd.version = 0;
		Assert.Null( Platform( "0", 1 ) );

		var x = new List<float>();
		var y = new List<float>();
		Player.Run( 0.6f );
		for( int i = 0; i < 70; i++, Player.Step() )
		{
			x.Add( h.position.x );
			y.Add( v.position.y );
		}
		// Over 70 steps after 0.6 s, the type 0 platform spans x from -8 to 0. The type 1 platform
		// spans y from 0 to 8 and keeps x = 2.
		Assert.Equal( new float[] { -8, 0, 0, 8, 2 }, new float[] { x.Min(), x.Max(), y.Min(), y.Max(), v.position.x } );
		// Each wall should ride at a fixed offset from its platform: w0 at (-4, -1.5, 8) from h
		// and w1 at (0, -1.5, 4) from v.
		Assert.True( w0.transform.position == h.position + new Vector3( -4, -1.5f, 8 ) && w1.transform.position == v.position + new Vector3( 0, -1.5f, 4 ) );
	}

	[Fact]
	public void PauseAndReplay()
	{
		Scene.Reset();
		Character pac = Example.MakeCharacter( Vector3.one );
		// ReplayEnd is expected to build the new character from this registered prefab.
		Resources.Register( "Level/Character_Friend_PacMan", Player.Prefab( Example.MakeCharacter( Vector3.zero ).gameObject ) );
		Key k0 = El<Key>( "K0" );
		k0.sprites = new List<PackedSprite>();
		k0.colliderContainer = Add<BoxCollider>( k0 ).gameObject;
		Key k1 = Object.Instantiate( k0 );
		Game game = Scene.Make<Game>( "Game" );
		game.character = pac;
		Level level = StartLevel( null, pac, k0, k1 );
		Player.Step();
		pac.rigidbody.velocity = Vector3.right;
		// Pausing hides both keys' colliders and changes the character's velocity. Unpausing after
		// 1 s brings back both colliders and the velocity of (1, 0, 0).
		level.Pause( true );
		Assert.False( k0.colliderContainer.activeSelf || k1.colliderContainer.activeSelf || pac.rigidbody.velocity == Vector3.right );
		Player.Run( 1 );
		level.Pause( false );
		Assert.True( k0.colliderContainer.activeSelf && k1.colliderContainer.activeSelf && pac.rigidbody.velocity == Vector3.right );

		// k1's collider is turned off before ReplayStart. ReplayEnd restores k0's but leaves k1's
		// off. It replaces the character with a new one of the same type, which becomes
		// game.character, the camera target and the only active character.
		k1.colliderContainer.SetActive( false );
		level.ReplayStart();
		Assert.False( k0.colliderContainer.activeSelf );
		Assert.Empty( Level.activeCharacters );
		level.ReplayEnd();
		Character fresh = game.character;
		Assert.True( fresh != pac && fresh.type == pac.type && game.cameraTarget == fresh.transform );
		Assert.Equal( new List<Character> { fresh }, Level.activeCharacters );
		Assert.True( k0.colliderContainer.activeSelf && !k1.colliderContainer.activeSelf );
		Input.SetAxis( "Vertical", 1 );
		Player.Run( 1 );
		Input.SetAxis( "Vertical", 0 );
		Assert.True( fresh.transform.position.z > 1 );
	}

	[Fact]
	public void ChasingGhostSoundAtZeroCrossings()
	{
		Scene.Reset();
		LevelSaveData lsd = new LevelSaveData();
		GameMode gm = Scene.StartLevel( lsd, 3, 3 );
		// Without hasGhostSound no AudioSource is added.
		gm.UpdateChasingGhostSound( 0, 2 );
		Assert.Null( gm.audio );
		gm.hasGhostSound = true;
		gm.UpdateChasingGhostSound( 0, 2 );
		AudioSource sound = gm.audio;
		Assert.True( sound.isPlaying && sound.clip.name == "Sounds/ghost_chasing" );
		// Going from 2 to 5 and from 5 to 3 keeps the sound playing without replaying it. Reaching
		// 0 stops it, and with CharacterIndex 1 a move from 0 to 1 does not start it again.
		gm.UpdateChasingGhostSound( 2, 5 );
		gm.UpdateChasingGhostSound( 5, 3 );
		Assert.True( sound.isPlaying && sound.playCount == 1 );
		gm.UpdateChasingGhostSound( 3, 0 );
		Assert.False( sound.isPlaying );
		lsd.CharacterIndex = 1;
		gm.UpdateChasingGhostSound( 0, 1 );
		Assert.False( sound.isPlaying );
	}
}
