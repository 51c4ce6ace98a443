// The host's part: builds one small level scene in code (as a Unity scene would hold it), starts
// it through the game's own start, GameMode.Init, and steps the player loop with scripted input:
// the character runs up the level, eats its dots and escapes through the exit door.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Run makes every object with MakeCharacter, MakeElement and Child, then hooks the character's
/// events to log lines stamped with Time.time. Only after that does it call GameMode.Init, so an
/// event raised while the level starts is logged too. The frame loop holds the Vertical axis at 1
/// and ends on escape or once Time.time reaches 20.
/// </summary>
public static class Example
{
	/// <summary>
	/// Builds the level, plays it until the character escapes (or 20 s pass) and returns what
	/// happened, one line each.
	/// </summary>
	public static List<string> Run()
	{
		List<string> log = new List<string>();
		// Comes before any GameObject is built, because each one registers itself with Player when
		// it is constructed.
		Player.Reset();

		Level level = new GameObject( "Level" ).AddComponent<Level>();
		level.width = 3;
		level.height = 4;
		level.elements = new List<LevelElement>();

		Character pacman = MakeCharacter( new Vector3( 4, 0, 2 ) );
		level.elements.Add( pacman );
		// The dots sit at z = 5 and z = 8 (5 + 3 * i) on the character's line x = 4, between its
		// start at z = 2 and the door at z = 12, so moving along +z meets them in that order.
		for( int i = 0; i < 2; i++ )
			level.elements.Add( MakeElement<PacDot>( "Dot" + ( i + 1 ), (int)Master.LevelElementType.PacDot, new Vector3( 4, 0, 5 + 3 * i ) ) );
		level.elements.Add( MakeElement<Door>( "ExitDoor", (int)Master.LevelElementType.PackDoor, new Vector3( 4, 0, 12 ) ) );

		GameMode gameMode = new GameObject( "GameMode" ).AddComponent<GameMode>();
		LevelSaveData lsd = new LevelSaveData();
		lsd.name = "Example level";
		lsd.episodeId = Episode.eID.episode_1;

		bool escaped = false;
		pacman.OnEatPacDot += dot => log.Add( string.Format( "{0:F2}s  pacman eats {1} at {2}", Time.time, dot.name, dot.transform.position ) );
		pacman.OnEscape += c => { escaped = true; log.Add( string.Format( "{0:F2}s  pacman escapes through the exit door at {1}", Time.time, c.transform.position ) ); };
		pacman.OnDie += c => log.Add( string.Format( "{0:F2}s  pacman dies", Time.time ) );

		gameMode.Init( lsd );
		log.Add( "level started: " + lsd.name + ", pacman at " + pacman.transform.position );

		Input.SetAxis( "Vertical", 1.0f );
		float nextReport = 1.0f;
		// Player.Step must move Time.time forward, or neither the 20 s cap nor the reports would
		// ever trigger.
		while( !escaped && Time.time < 20.0f )
		{
			Player.Step();
			// nextReport moves on by one second per report, so a frame ending at 1.03 s logs once
			// and the next report waits for 2.00 s.
			if( Time.time >= nextReport )
			{
				log.Add( string.Format( "{0:F2}s  pacman moves: at {1}, speed {2:F2}, playing \"{3}\"", Time.time, pacman.transform.position, pacman.rigidbody.velocity.magnitude, pacman.spriteAnim.lastPlayed ) );
				nextReport += 1.0f;
			}
		}
		// Released after the loop so the axis is not left held for whatever runs next.
		Input.SetAxis( "Vertical", 0.0f );
		log.Add( escaped ? "the character escaped; the example ends." : "the character did not escape; the example ends." );
		return log;
	}

	public static Character MakeCharacter( Vector3 position )
	{
		GameObject go = new GameObject( "PacMan" );
		go.transform.position = position;
		Character c = go.AddComponent<Character>();
		c.type = LevelElement.eElementType.Character_Friend_PacMan;
		c.iid = (int)Master.CharacterType.PacMan;
		c.dragMultiplier = 200.0f;
		c.maxSpeed = 2.5f;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.drag = 2.0f;
		// Freezing y keeps the body on the y = 0 plane where the dots and the door are placed.
		body.constraints = RigidbodyConstraints.FreezePositionY;
		go.AddComponent<SphereCollider>().radius = 0.5f;
		Animation anim = go.AddComponent<Animation>();
		anim.AddClip( new AnimationClip(), "run" );
		anim.AddClip( new AnimationClip(), "idle" );
		c.spawnParticle = Child<ParticleSystem>( go, "SpawnParticle" );
		c.ps_shield = Child<PackedSprite>( go, "Shield" );
		c.ps_shield.gameObject.SetActive( false );
		c.ps_dizzy_stars = Child<PackedSprite>( go, "DizzyStars" );
		return c;
	}

	public static T MakeElement<T>( string name, int iid, Vector3 position ) where T : LevelElement
	{
		GameObject go = new GameObject( name );
		go.transform.position = position;
		T element = go.AddComponent<T>();
		element.iid = iid;
		// A trigger lets the character's solid sphere and rigidbody pass through dots and the door
		// while the overlap is still reported.
		go.AddComponent<SphereCollider>().isTrigger = true;
		return element;
	}

	public static T Child<T>( GameObject parent, string name ) where T : Component
	{
		GameObject child = new GameObject( name );
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		return child.AddComponent<T>();
	}

	static void Main()
	{
		foreach( string line in Run() )
			Console.WriteLine( line );
	}
}
