/*
 * Drives characters and level elements through simulated play and checks the events, flags and
 * effects each contact produces. Every test resets the shared Scene, builds characters with Pac
 * and elements with At or MakeFruit, and hands them all to Scene.StartLevel. It then sets Input
 * and advances time with Player.Step or Player.Run before asserting. A character at x = 8 held on
 * the Vertical axis walks up +z and meets the elements in its lane in order of their z. Handlers
 * attached before StartLevel record into lists, so a list's order is the order of the encounters.
 * The Player collection keeps xUnit from running these tests in parallel with others that share
 * the same static scene state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using E = Master.LevelElementType;

/// <summary>
/// Characters, pickups, explosion, painter, blockad, fruit, dizzy potion, disc.
/// </summary>
[Collection( "Player" )]
public class CharacterTests
{
	/// <summary>
	/// Save data named L1, in episode 1 unless another episode is given; the explosion test expects
	/// this name to be appended once to the completed-challenge list.
	/// </summary>
	static LevelSaveData Lsd( Episode.eID episode = Episode.eID.episode_1 )
	{
		return new LevelSaveData { name = "L1", episodeId = episode };
	}

	/// <summary>
	/// A character at (x, 0, z); the default z of 2 puts it just below the elements the tests place
	/// at larger z, so holding the Vertical axis at 1 walks it into them.
	/// </summary>
	static Character Pac( float x, float z = 2 )
	{
		return Example.MakeCharacter( new Vector3( x, 0, z ) );
	}

	/// <summary>
	/// An element of the given kind at (x, 0, z); x defaults to 8, the lane of Pac(8). The name
	/// joins the type name and z, so At&lt;Key&gt;(E.Key, 15) is named Key15, which keeps elements
	/// apart and is what the pickup log records.
	/// </summary>
	static T At<T>( E kind, float z, float x = 8 ) where T : LevelElement
	{
		return Example.MakeElement<T>( typeof( T ).Name + z, (int)kind, new Vector3( x, 0, z ) );
	}

	static Fruit MakeFruit( E kind, float z )
	{
		Fruit f = At<Fruit>( kind, z );
		// Wires the children the fruit tests read: a FruitCurve with two control points, the
		// liftup and islanddown clips, and the explosion particle system.
		f.fruitCurve = Scene.Child<FruitCurve>( f, "Curve" );
		f.fruitCurve.cPs = new List<Transform> { Scene.Child<Transform>( f, "P0" ), Scene.Child<Transform>( f, "P1" ) };
		Animation anim = f.gameObject.AddComponent<Animation>();
		anim.AddClip( new AnimationClip(), "liftup" );
		anim.AddClip( new AnimationClip(), "islanddown" );
		f.explosion = Scene.Child<ParticleSystem>( f, "Explosion" );
		return f;
	}

	[Fact]
	public void CharactersMoveUpTheLevelAndDieLeavingIt()
	{
		Scene.Reset();
		Scene.Make<MediaManager>( "Media" );
		// b gets the Blokka type, and corner starts at (-8, 0, -2), away from the pair at z = 2.
		Character a = Pac( 4 ), b = Pac( 8 ), corner = Pac( -8, -2 );
		b.iid = (int)Master.CharacterType.Blokka;
		List<LevelElement> died = new List<LevelElement>();
		foreach( Character x in new[] { corner, a, b } )
			x.OnDie += died.Add;
		Scene.StartLevel( Lsd(), 3, 2, a, b, corner );

		Input.SetAxis( "Vertical", 1 );
		Player.Run( 1 );
		Assert.True( a.transform.position.z > 2.5f && b.transform.position.z > 2.5f && a.spriteAnim.lastPlayed == "run" );
		// A squared speed of 2.0 to 2.6 means a running speed of about 1.41 to 1.61 units a
		// second.
		Assert.InRange( a.rigidbody.velocity.sqrMagnitude, 2.0f, 2.6f );
		Input.SetAxis( "Vertical", 0 );
		// After three idle seconds the animation is back to idle and one character has died; the
		// order check below shows it was corner.
		Player.Run( 3 );
		Assert.True( a.spriteAnim.lastPlayed == "idle" && died.Count == 1 );

		Input.SetAxis( "Vertical", 1 );
		// Walking on for five more seconds, a and b leave the level too; died keeps the deaths in
		// order, and both are deactivated.
		Player.Run( 5 );
		Assert.Equal( new LevelElement[] { corner, a, b }, died );
		Assert.False( a.gameObject.activeSelf || b.gameObject.activeSelf );
	}

	[Fact]
	public void KeysPushAndDeathIsBlockedByEscapeShieldOrNotLive()
	{
		Scene.Reset();
		// c starts at z = 4. faller has all rigidbody constraints removed and is expected to be
		// the only death in the first second.
		Character c = Pac( 8, 4 ), faller = Pac( 4 );
		Character escaper = Pac( 16 ), shielded = Pac( 12 );
		faller.rigidbody.constraints = RigidbodyConstraints.None;
		List<LevelElement> died = new List<LevelElement>(), escaped = new List<LevelElement>();
		foreach( Character x in new[] { c, faller, escaper, shielded } )
			x.OnDie += died.Add;
		escaper.OnEscape += escaped.Add;
		// escaper's lane at x = 16 holds two PackDoors at z = 2 and 2.5, and shielded starts on a
		// ShieldPellet at (12, 0, 2).
		Scene.StartLevel( Lsd(), 5, 2, c, faller, escaper, shielded, At<Door>( E.PackDoor, 2, 16 ), At<Door>( E.PackDoor, 2.5f, 16 ), At<PacDot>( E.ShieldPellet, 2, 12 ) );
		Data.Instance.challengedLevel = null;

		// F is expected to push c back along -z, and G sideways along +x, turning it past a yaw of
		// 90. R with the axis held should give a speed above 2 with no drag.
		Input.SetKey( KeyCode.F, true );
		Player.Step();
		Assert.True( c.rigidbody.velocity.z < -0.4f );
		Input.SetKey( KeyCode.F, false );
		Input.SetKey( KeyCode.G, true );
		Player.Step();
		Assert.True( c.rigidbody.velocity.x > 0.2f && c.transform.eulerAngles.y > 90 );
		Input.SetKey( KeyCode.G, false );
		Input.SetKey( KeyCode.R, true );
		Input.SetAxis( "Vertical", 1 );
		Player.Run( 1 );
		Assert.True( c.rigidbody.velocity.sqrMagnitude > 4 && c.rigidbody.drag == 0 );
		Assert.Equal( new LevelElement[] { faller }, died );
		Input.SetKey( KeyCode.R, false );
		Input.SetAxis( "Vertical", 0 );

		// With c no longer live, c, escaper and shielded move 20 units up the level. escaper
		// should escape rather than die, and c should not die at all. shielded should outlast the
		// first 3 s on its shield, then die within 2.5 s more as the shield turns off.
		c.SetLive( false );
		foreach( Character x in new[] { c, escaper, shielded } )
			x.transform.position += new Vector3( 0, 0, 20 );
		Player.Run( 3 );
		Assert.Equal( new LevelElement[] { escaper }, escaped );
		Assert.Equal( new LevelElement[] { faller }, died );
		Assert.True( shielded.ps_shield.gameObject.activeSelf );
		Player.Run( 2.5f );
		Assert.Equal( new LevelElement[] { faller, shielded }, died );
		Assert.False( shielded.ps_shield.gameObject.activeSelf );
	}

	[Fact]
	public void CharactersPickUpEachElementOnce()
	{
		Scene.Reset();
		Scene.Make<MediaManager>( "Media" );
		Character c = Pac( 8 ), d = Pac( 4 );
		// spent and spentKey are marked unavailable, so both must stay active and log nothing.
		PacDot dot = At<PacDot>( E.PacDot, 3.5f ), spent = At<PacDot>( E.PacDot, 4.5f );
		spent.IsAvailable = false;
		Ghost ghost = At<Ghost>( E.Ghost, 6 );
		Key key = At<Key>( E.Key, 7.5f ), spentKey = At<Key>( E.Key, 15 );
		key.sprites = spentKey.sprites = new List<PackedSprite>();
		spentKey.IsAvailable = false;
		Wall blokka = At<Wall>( E.Blokka, 9 );
		blokka.gameObject.AddComponent<PhysObj>();
		Blockad blockad = At<Blockad>( E.BlockadS, 10.5f );
		blockad.gameObject.AddComponent<AudioSource>();
		// With one hp the blockad should break on contact and be destroyed, which the blockad ==
		// null check confirms; no handler logs it.
		blockad.hp = 1;
		Fruit orange = MakeFruit( E.OrangeFruit, 12 ), banana = MakeFruit( E.BananaFruit, 13.5f );
		// The bullet sits at (4, 0, 2), right where d stands, so d is hit at once.
		DrakoBullet bullet = At<DrakoBullet>( E.DrakoBullet, 2, 4 );
		List<string> events = new List<string>();
		// Each handler adds the element's name, or the fruit's kind, to events.
		System.Action<LevelElement> log = le => events.Add( le.name );
		c.OnEatPacDot += log;
		c.OnEatGhost += log;
		c.OnKeyPickup += log;
		c.OnBlokkaChange += log;
		d.OnDrakoBulletHit += log;
		c.onEatFruitOrange += le => events.Add( "orange" );
		c.onEatFruitBanana += le => events.Add( "banana" );
		Scene.StartLevel( Lsd(), 3, 5, c, d, dot, spent, ghost, key, blokka, blockad, orange, banana, spentKey, bullet );

		Input.SetAxis( "Vertical", 1 );
		Player.Run( 10 );
		// Traced along z: the bullet hits d first, then c meets the dot at 3.5, the ghost at 6,
		// the key at 7.5, blokka at 9, orange at 12 and banana at 13.5. spent at 4.5, blockad at
		// 10.5 and spentKey at 15 add nothing.
		Assert.Equal( new[] { bullet.name, dot.name, ghost.name, key.name, blokka.name, "orange", "banana" }, events );
		Assert.False( dot.gameObject.activeSelf || ghost.gameObject.activeSelf || key.gameObject.activeSelf || d.gameObject.activeSelf );
		Assert.True( spent.gameObject.activeSelf && spentKey.gameObject.activeSelf && ghost.isEaten && orange.isPickedUp && banana.isPickedUp && blockad == null );

		// Putting the eaten ghost back under c for a step must not log it a second time.
		ghost.gameObject.SetActive( true );
		ghost.transform.position = c.transform.position;
		Player.Step();
		Assert.Equal( 7, events.Count );
	}

	[Fact]
	public void FruitIsNotEatenInTheCoopOrMissionEpisode()
	{
		// The coop episode ID is cast from Consts to the enum. In that episode and in Mission,
		// fruit in the character's lane must stay unpicked.
		foreach( Episode.eID episode in new[] { (Episode.eID)Consts.COOP_EPISODE_ID, Episode.eID.Mission } )
		{
			Scene.Reset();
			Fruit orange = MakeFruit( E.OrangeFruit, 3 ), banana = MakeFruit( E.BananaFruit, 4 );
			Scene.StartLevel( Lsd( episode ), 3, 3, Pac( 8 ), orange, banana );
			Input.SetAxis( "Vertical", 1 );
			Player.Run( 3 );
			Assert.False( orange.isPickedUp || banana.isPickedUp );
		}
	}

	[Fact]
	public void PowerPelletChargesEveryCharacterUntilFiveSecondsWithoutADot()
	{
		Scene.Reset();
		Application.loadedLevelName = Master.LEVEL_EDITOR_SCENE;
		MediaManager media = Scene.Make<MediaManager>( "Media" );
		LevelEditor editor = Scene.Make<LevelEditor>( "LevelEditor" );
		editor.extendTimeLimitSprite = Scene.Child<PackedSprite>( editor, "Extend" );
		editor.playTimeLimit_Count = 100;
		Character a = Pac( 4 ), b = Pac( 8 );
		// late lies at z = 14 and is reached only near the end of the run. pulled sits off both
		// lanes at (1.5, 0, 4) on layer 8 and is expected to be pulled toward the main character
		// rather than walked over.
		PacDot late = At<PacDot>( E.PacDot, 14 ), pulled = At<PacDot>( E.PacDot, 4, 1.5f );
		pulled.gameObject.layer = 8;
		BoxCollider floor = Scene.Make<BoxCollider>( "Floor" );
		floor.isTrigger = true;
		floor.size = Vector3.one * 100;
		// b's lane holds the PowerPellet at z = 3 and a PacDot at 4.5.
		Scene.StartLevel( Lsd(), 3, 5, a, b, At<PacDot>( E.PowerPellet, 3 ), At<PacDot>( E.PacDot, 4.5f ), late, pulled );

		Input.SetAxis( "Vertical", 1 );
		Player.Run( 2 );
		// After 2 s the pellet should have charged a as well as b, with a's audio at full volume,
		// and extended the tap time with the whoop sound.
		Assert.True( editor.isTapTimeExtended && a.audio.volume == 1 );
		Assert.Equal( 0, editor.extendTimeLimitSprite.playingAnim );
		Assert.Equal( "Sounds/whoop", media.soundEffectAudioSources[0].clip.name );
		// Cleared by hand, so the next check sees whether it stays false. Six seconds on, the
		// limit should drop from 100 to 98 and late be eaten. a's magnet sound should have played
		// once and faded to 0.1 to 0.15.
		editor.isTapTimeExtended = false;
		Player.Run( 6 );
		Assert.Equal( 98, editor.playTimeLimit_Count );
		Assert.False( late.gameObject.activeSelf || editor.isTapTimeExtended || pulled.gameObject.activeSelf );
		Assert.True( pulled.animatePacDotToMain && a.audio.clip.name == "Sounds/magnet" && a.audio.playCount == 1 );
		Assert.InRange( a.audio.volume, 0.1f, 0.15f );
	}

	[Fact]
	public void DizzyPotionCountsExplodesAndMakesDizzyForItsDuration()
	{
		Scene.Reset();
		Scene.Make<MediaManager>( "Media" );
		PlayerController player = Scene.Make<PlayerController>( "PlayerController" );
		Character c = Pac( 8 );
		c.ps_dizzy_stars.gameObject.SetActive( false );
		DizzyPotion potion = At<DizzyPotion>( E.DizzyPotion, 3 );
		potion.gameObject.AddComponent<Animation>().AddClip( new AnimationClip(), "pickup" );
		potion.flare = Scene.Child<Animation>( potion, "Flare" );
		// An angle of 90 in the hashtable is expected to give a yaw of 270 degrees.
		potion.LoadHashtable( new Hashtable { { "angle", "90" } } );
		Assert.Equal( 270, potion.transform.eulerAngles.y, 3 );
		Scene.StartLevel( Lsd(), 3, 3, c, potion );

		Input.SetAxis( "Vertical", 1 );
		Player.Run( 1 );
		// Drinking counts one dizzy on the PlayerController and shows the stars hidden above. It
		// also speeds the pickup clip to 5 and hides the flare.
		Assert.True( player.dizzyCount == 1 && c.isDizzy && c.ps_dizzy_stars.gameObject.activeSelf );
		Assert.True( potion.animation["pickup"].speed == 5 && !potion.flare.gameObject.activeSelf );
		// At 5.5 s the dizziness has worn off but c is still in the level; by 11.5 s it has left
		// and is deactivated.
		Player.Run( 4.5f );
		Assert.False( c.isDizzy || c.ps_dizzy_stars.gameObject.activeSelf || !c.gameObject.activeSelf );
		Player.Run( 6 );
		Assert.False( c.gameObject.activeSelf );
	}

	[Fact]
	public void ExplosionThrowsNearBlocksAndRecordsTheChallengeOnce()
	{
		Scene.Reset();
		Scene.Make<MediaManager>( "Media" );
		// The completed-challenge list starts as L10, so the final check shows L1 appended after
		// it once.
		PlayerPrefs.SetString( Data.kChallengeCompleted, "L10," );
		Character a = Pac( 4 ), b = Pac( 8 );
		Block[] blocks = new Block[2];
		for( int i = 0; i < 2; i++ )
		{
			// Both blocks sit at (6, 0, 6) between the characters. Only the one whose wall
			// collider is on layer 2 (i = 1) should be thrown up, made a trigger and destroyed
			// within 5 s.
			blocks[i] = Scene.Make<Block>( "Block", new Vector3( 6, 0, 6 ) );
			blocks[i].gameObject.AddComponent<Rigidbody>().isKinematic = true;
			blocks[i].gameObject.AddComponent<BoxCollider>();
			Scene.Child<BoxCollider>( Scene.Child<Transform>( blocks[i], "Wall" ), "Collider" ).gameObject.layer = 2 * i;
		}
		Scene.StartLevel( Lsd(), 3, 3, a, b );
		Player.Step();
		// Both characters explode, yet the level is recorded once in the challenge string and once
		// in completedLevels.
		a.ExplodeReplay();
		b.ExplodeReplay();
		Player.Run( 1 );
		Assert.True( blocks[1].rigidbody.velocity.y > 0 && blocks[1].collider.isTrigger );
		GameObject thrown = blocks[1].gameObject;
		Player.Run( 4 );
		Assert.True( thrown == null && blocks[0] != null );
		Player.Run( 6 );
		Assert.False( a.gameObject.activeSelf || b.gameObject.activeSelf );
		Assert.Equal( "L10,L1,", PlayerPrefs.GetString( Data.kChallengeCompleted ) );
		Assert.Equal( new[] { "L1" }, Data.Instance.completedLevels );
	}

	[Fact]
	public void PainterShowsRedSpritesOnlyForRed()
	{
		Scene.Reset();
		Painter p = Scene.Make<Painter>( "Painter" );
		p.gameObject.AddComponent<Rigidbody>();
		p.sprites = new List<PackedSprite>();
		for( int i = 0; i < 3; i++ )
			p.sprites.Add( Scene.Child<PackedSprite>( p, "Sprite" ) );
		// The first two sprites are red and the third keeps its default colour; red sprites should
		// show only while the current colour is Red.
		p.sprites[0].color = p.sprites[1].color = Color.red;
		p.InitPainter();
		System.Func<string> shown = () => string.Join( ",", p.sprites.ConvertAll( s => s.gameObject.activeSelf ) );
		Assert.Equal( "False,False,True", shown() );
		p.CurrentColor = Painter.ePaintColor.Red;
		Assert.Equal( "True,True,True", shown() );
		p.CurrentColor = Painter.ePaintColor.Green;
		Assert.Equal( "False,False,True", shown() );
	}

	[Fact]
	public void BlockadLosesHpOnlyWhileRunningAndBreaksAtZero()
	{
		Scene.Reset();
		Scene.Make<MediaManager>( "Media" );
		LevelEditor editor = Scene.Make<LevelEditor>( "LevelEditor" );
		Blockad blockad = At<Blockad>( E.BlockadL, 3 );
		AudioSource sound = blockad.gameObject.AddComponent<AudioSource>();
		blockad.hp = 10;
		editor.items.Add( blockad );
		Player.Step();
		// Before StartLevel a collision of 4 leaves hp at 10. Once the level runs it drops to 6,
		// and a collision of 6 brings it to 0. The next step then destroys the blockad, plays its
		// sound once and removes it from editor.items.
		blockad.Collide( 4 );
		Assert.Equal( 10, blockad.hp );
		Scene.StartLevel( Lsd(), 3, 3, blockad );
		blockad.Collide( 4 );
		Assert.Equal( 6, blockad.hp );
		blockad.Collide( 6 );
		Player.Step();
		Assert.True( blockad == null && sound.playCount == 1 && editor.items.Count == 0 );
	}

	[Fact]
	public void FruitLiftsThenIsEatenOnceByGlowmanOrPookaloo()
	{
		Scene.Reset();
		MediaManager media = Scene.Make<MediaManager>( "Media" );
		// c at z = 2 and d at z = 4 stand either side of the fruit at z = 3.
		Character c = Pac( 8 ), d = Pac( 8, 4 );
		c.iid = (int)Master.CharacterType.Glowman;
		d.iid = (int)Master.CharacterType.Pookaloo;
		Fruit fruit = MakeFruit( E.OrangeFruit, 3 );
		// The collider starts off and should stay off through the liftup, still off at 0.9 s. By
		// 1.1 s it is on, and only one of the two characters has eaten the fruit. Then its
		// explosion plays, islanddown is the last clip and whoop sounds.
		fruit.collider.enabled = false;
		int eaten = 0;
		c.onEatFruitOrange += le => eaten++;
		d.onEatFruitOrange += le => eaten++;
		Scene.StartLevel( Lsd(), 3, 3, c, d, fruit );
		// The second control point is expected at (12, 3, 3), four units right of and three above
		// the fruit at (8, 0, 3).
		Assert.Equal( new Vector3( 12, 3, 3 ), fruit.fruitCurve.cPs[1].position );

		fruit.animation.Play( "liftup" );
		fruit.EnableFruit();
		Player.Run( 0.9f );
		Assert.False( fruit.collider.enabled );
		Player.Run( 0.2f );
		Assert.True( fruit.collider.enabled && eaten == 1 && fruit.explosion.isPlaying );
		Assert.Equal( "islanddown", fruit.animation.lastPlayed );
		Assert.Equal( "Sounds/whoop", media.soundEffectAudioSources[0].clip.name );
	}

	[Fact]
	public void ImpactDiscSparksFadeAndAreDestroyed()
	{
		Scene.Reset();
		ImpacktDisk disc = Scene.Make<ImpacktDisk>( "Disc", new Vector3( 3, 0, 3 ) );
		// Both hit sprites share one prefab with a MeshRenderer child, so each spark spawned by
		// Hit carries a renderer the test can find.
		disc.hitSprite = disc.hitFlashSprite = Player.Prefab( new GameObject( "Spark" ) );
		Example.Child<MeshRenderer>( disc.hitSprite, "Mesh" );
		Player.Step();
		disc.Hit();
		// Taken right after Hit. 0.1 s later the second spark's alpha should be 0.4, and by 0.3 s
		// both spark renderers are destroyed and compare equal to null.
		Object[] sparks = Object.FindObjectsOfType( typeof( MeshRenderer ) );
		Player.Step( 0.1f );
		Assert.Equal( 0.4f, ( (Renderer)sparks[1] ).material.color.a, 3 );
		Player.Run( 0.2f );
		Assert.True( sparks[0] == null && sparks[1] == null );
	}
}
