/*
 * Checks the level-completed popup and the completed and failed banners. Each test builds its GUI
 * from reflected fields, drives time and button releases, and folds many observed values into one
 * string compared with the expected row. Fill walks a GUI's public fields and gives each
 * Unity-object field a child part with a renderer, recursing into four-element lists, so the GUI
 * code finds every reference it reads. Completed and Banner build the popup or banner scene for
 * level 7. Played then reads sound play counts, returning -1 for a clip that no AudioSource holds.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using E = LevelCompletedTextGUI_ch.eType;

/// <summary>
/// The level-completed popup; the level-completed and level-failed banners.
/// </summary>
[Collection( "Player" )]
public class LevelEndTests
{
	// A part under the GUI for each space-separated name; sprites and labels get a renderer.
	static T Part<T>( Component gui, string names ) where T : Component
	{
		// Each name makes its own child under the GUI and only the last is returned. So
		// Part<PackedSprite>(l, "Wings_1_0 Wings_2_0 Restore_Lives").renderer.enabled = false
		// disables only Restore_Lives; the others exist for the GUI to find by name.
		T part = null;
		foreach( string name in names.Split( ' ' ) )
		{
			part = Scene.Child<T>( gui, name );
			if( part is PackedSprite || part is UILabel )
				part.gameObject.AddComponent<MeshRenderer>();
		}
		return part;
	}

	// A part for each part field of the GUI but the "p_" prefabs, four for a list.
	static void Fill( Component gui )
	{
		foreach( FieldInfo f in gui.GetType().GetFields() )
		{
			// For a generic field such as a List<T>, the part type is T and an empty list is
			// created to hold the parts; for any other field, list stays null and one part is
			// made.
			System.Type t = f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
			System.Collections.IList list = t == f.FieldType ? null : (System.Collections.IList)System.Activator.CreateInstance( f.FieldType );
			object part = null;
			// Fields whose part type is not a UnityEngine Object, and p_ prefab fields, get no
			// part, so part stays null and the field keeps its value.
			for( int i = 0; i < ( list == null ? 1 : 4 ) && typeof( Object ).IsAssignableFrom( t ) && !f.Name.StartsWith( "p_" ); i++ )
			{
				MeshRenderer r = Part<MeshRenderer>( gui, f.Name );
				// A GameObject or Transform field gets the renderer's object or transform, and a
				// Renderer field gets the MeshRenderer itself. Any other type gets a new component
				// of that type on the part.
				part = t == typeof( GameObject ) ? r.gameObject : t == typeof( Transform ) ? r.transform : t == typeof( Renderer ) ? r : (object)r.gameObject.AddComponent( t );
				if( list != null )
					Fill( (Component)list[list.Add( part )] );
			}
			if( part != null )
				f.SetValue( gui, list ?? part );
		}
	}

	static int Played( string clip )
	{
		// Returns the play count of the first SoundController AudioSource whose clip is named
		// Sounds/ plus the clip.
		foreach( AudioSource s in PersistentSingleton<SoundController>.Instance.GetComponents<AudioSource>() )
			if( s.clip.name == "Sounds/" + clip )
				return s.playCount;
		return -1;
	}

	static void Press( GUILayer gui, params string[] buttons )
	{
		// Each name gets its own RELEASE pointer and is pressed in the order given, so repeated
		// and later names show whether another release still acts.
		foreach( string button in buttons )
		{
			POINTER_INFO ptr = Scene.Pointer( POINTER_INFO.INPUT_EVENT.RELEASE );
			gui.Get<UIButtonMessage>( button ).OnInput( ref ptr );
		}
	}

	// The level-completed popup on level 7 loaded from fromScene.
	static LevelCompletedGUI Completed( string fromScene, int stars, bool loggedIn )
	{
		Scene.Reset();
		// The popup needs a jump clip and a GUIManager whose two popup prefabs the Menu and
		// logged-out buttons are expected to open as clones.
		Scene.Make<SoundHolder>( "Sounds" ).clip_pacjump = new AudioClip();
		GUIManager gm = Scene.Make<GUIManager>( "GUIManager" );
		gm.p_MainMenuGUI = Player.Prefab( MenuTests.Menu() );
		gm.p_MainMenuFacebookGUI = Player.Prefab( Scene.Make<GUIPopup>( "Facebook" ) );
		LevelCompletedGUI p = Scene.Make<LevelCompletedGUI>( "LevelCompleted" );
		Fill( p );
		// Fill gave scoreFireworks four entries; their types alternate 0, 1, 0, 1.
		for( int i = 0; i < 4; i++ )
			p.scoreFireworks[i].type = i % 2;
		// Confetti starts off so the test can see the popup turn it on.
		p.leftConfetti.enableEmission = p.rightConfetti.enableEmission = false;
		// Every Transform field, such as the three friend characters, gets a friend element, a
		// CharacterMove and an AudioSource; the falling test reads the last as a.audio.
		foreach( FieldInfo f in typeof( LevelCompletedGUI ).GetFields() )
			if( f.FieldType == typeof( Transform ) )
				foreach( System.Type t in new[] { typeof( LevelElement_Friend ), typeof( CharacterMove ), typeof( AudioSource ) } )
					( (Transform)f.GetValue( p ) ).gameObject.AddComponent( t );
		Part<UILabel>( p, "Level Outline_Continue Outline_Restart Title Restart Continue Facebook_Description_logged_in Facebook_Comp_logged_in Facebook_Description_logged_out Facebook_Comp_logged_out" );
		Part<UIButtonMessage>( p, "Menu Restart Continue Button_Facebook_logged_in Button_Facebook_logged_out" );

		// The scene name is set before LoadLevel(7), and the level starts with id 7, which the
		// popup shows as its Level label.
		Application.loadedLevelName = fromScene;
		PersistentSingleton<GameController>.Instance.LoadLevel( 7 );
		Scene.StartLevel( new LevelSaveData { id = 7 }, 3, 4 );
		if( loggedIn )
			PersistentSingleton<SocialManager>.Instance.SignIn( new SocialPlayer( "1", "Me" ) );
		// One second of play passes before Init receives a win with the given stars and a score of
		// 100.
		Player.Run( 1 );
		p.Init( new Results { Stars = stars, Score = 100, result = Results.Result.Win } );
		return p;
	}

	// After 3 s: the big star, confetti, star sounds (grow, shine, hit, hit2), small stars,
	// fireworks played, and the logged-in, logged-out and friends blocks and list.
	[Theory]
	[InlineData( 3, "GameScene", true, "1 False TrueTrue 1 2 1 1 11 11 11 11 P P P P _ P _ P TrueFalseTrueTrue" )]
	[InlineData( 2, "MapScene", false, "1 False FalseFalse 1 2 1 -1 - - - - FalseTrueFalseTrue" )]
	public void EffectsByStarsFriendsByLoginAndScene( int stars, string fromScene, bool loggedIn, string effects )
	{
		// Row one reads: big star at anim 1 with its renderer off, both confetti on. Then grow 1,
		// shine 2, hit 1 and hit2 1 plays, and four star anims at anim 1 and scale 1. Eight
		// firework marks follow, then True, False, True, True for the three blocks and the list.
		// In row two hit2 is -1, as no source holds that clip.
		LevelCompletedGUI p = Completed( fromScene, stars, loggedIn );
		Assert.Equal( "7", p.Get<UILabel>( "Level" ).Text );
		Player.Run( 3 );
		string text = p.ps_stars[0].playingAnim + " " + p.ps_stars[0].renderer.enabled + " " + p.leftConfetti.enableEmission + p.rightConfetti.enableEmission;
		foreach( string clip in new[] { "star_grow", "star_shine", "star_hit", "star_hit2" } )
			text += " " + Played( clip );
		p.starAnims.ForEach( s => text += s == null ? " -" : " " + s.sprite.playingAnim + s.transform.localScale.x );
		// Appending the two-star fireworks lets one pass list all eight, P for played and _ for
		// not.
		p.scoreFireworks.AddRange( p.twoStarsFireworks );
		p.scoreFireworks.ForEach( f => text += f == null ? " -" : f.IsPlayed ? " P" : " _" );
		Assert.Equal( effects, text + " " + p.go_logged_in_comp.activeSelf + p.go_logged_out_comp.activeSelf + p.go_friends_comp.activeSelf + p.friends_scr_list.enabled );
	}

	[Theory]
	[InlineData( "Menu", "Running 7 MainMenu(Clone)" )]
	[InlineData( "Restart", "Stopped 7 " )]
	[InlineData( "Continue", "Stopped 8 " )]
	[InlineData( "Button_Facebook_logged_out", "Running 7 Facebook(Clone)" )]
	public void OnlyTheFirstButtonReleasedActs( string button, string result )
	{
		LevelCompletedGUI p = Completed( "GameScene", 1, false );
		// The button is released twice and then every other button is; the expected click count of
		// 1 shows only the first release acting.
		Press( p, button, button, "Menu", "Restart", "Continue", "Button_Facebook_logged_in" );
		// Restart keeps level 7 with the simulation stopped, and Continue moves to 8. Menu, or the
		// logged-out button, leaves the state running and opens that popup's clone.
		Assert.Equal( result + " 1", Master.simulationState + " " + DataHolder.Data.last_level_id + " " + PersistentSingleton<GUIManager>.Instance.GetCurrentGUIPopup()?.name + " " + Played( "button_click" ) );
	}

	[Fact]
	public void CharactersFallingOverTenUnitsAFramePlayTheJumpSoundOncePerFall()
	{
		LevelCompletedGUI p = Completed( "GameScene", 3, true );
		Transform a = p.Character_Friend_PacMan, b = p.Character_Friend_Rubber, c = p.Character_Friend_Fat;
		// a and b start 20 below their rest point and c 10 below; a is moved another 20 down
		// before each of five steps.
		a.localPosition = b.localPosition = Vector3.down * 20;
		c.localPosition = Vector3.down * 10;
		for( int i = 0; i < 5; i++ )
		{
			Player.Step();
			a.localPosition += Vector3.down * 20;
		}
		// b falls in the frame of a's sound: a copy pitched up to 3 plays for it; c fell by only 10.
		AudioSource pitched = b.Find( "CharacterSound_Pitch1" ).audio;
		// The string holds a's, b's and c's play counts, the children a and c gained, and the
		// pitched copy's playing state and pitch.
		Assert.Equal( "1 0 0 0 True 3", a.audio.playCount + " " + b.audio.playCount + " " + c.audio.playCount + " " + ( a.childCount + c.childCount ) + " " + pitched.isPlaying + " " + pitched.pitch );
		Player.Run( 1 );
		// A second drop of 20, a second after the first sound, counts as a new fall.
		a.localPosition += Vector3.down * 20;
		Player.Step();
		Assert.Equal( 2, a.audio.playCount );
	}

	// A chase figure or pellet: relay, trigger, kinematic body.
	static Transform Figure( Component parent, string name, E type, float x )
	{
		// The figure is an Animation child placed along x, with a LevelCompletedTextGUI_ch of the
		// given type.
		Transform t = Part<Animation>( parent, name ).transform;
		t.localPosition = new Vector3( x, 0, 0 );
		t.gameObject.AddComponent<LevelCompletedTextGUI_ch>().type = type;
		BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
		// The box is 1000 tall so figures meet whatever their heights. The kinematic rigidbody
		// lets Unity report their trigger contacts without physics moving them.
		box.size = new Vector3( 10, 1000, 10 );
		box.isTrigger = true;
		t.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		return t;
	}

	// A banner prefab in a popup layer, pacman at 0 and the ghost at ghostX.
	static PopupLayer Banner<T>( float ghostX ) where T : GUIPopup
	{
		Scene.Reset();
		T prefab = Scene.Make<T>( "Banner" );
		Fill( prefab );
		// The ghost sits two levels down, under GhostRoot and GhostHolder, and pacman under
		// PacHolder. Both are set through reflection because T is only known to be a GUIPopup.
		typeof( T ).GetField( "ghost" ).SetValue( prefab, Figure( Part<Animation>( Part<Animation>( prefab, "GhostRoot" ), "GhostHolder" ), "Ghost", E.ghost, ghostX ) );
		typeof( T ).GetField( "pacman" ).SetValue( prefab, Figure( Part<Animation>( prefab, "PacHolder" ), "Pacman", E.pacman, 0 ) );
		PopupLayer layer = Scene.Make<PopupLayer>( "Popups" );
		// Each as cast leaves the other banner type's slot null. The completed slot receives
		// Player.Prefab's copy, the failed slot the banner built here.
		layer.p_levelCompletedTextGUI = Player.Prefab( prefab ) as LevelCompletedTextGUI;
		layer.p_levelFailedTextGUI = prefab as LevelFailedTextGUI;
		return layer;
	}

	[Fact]
	public void CompletedBannerTurnsPacmanAtPelletsAndTheGhostAtItsDeath()
	{
		PopupLayer layer = Banner<LevelCompletedTextGUI>( -15 );
		Component prefab = layer.p_levelCompletedTextGUI;
		Part<ANMootComponent>( prefab, "Components" );
		Part<UILabel>( prefab, "Score_Text Score_Text0 Score" );
		Figure( prefab, "Pellet", E.pellet, 30 );
		Figure( prefab, "Pellet2", E.pellet, 90 );

		// A score of 12500 should show with a thousands separator, as 12,500.
		layer.ShowLevelCompletedTextGUI( new Results { Score = 12500, result = Results.Result.Win } );
		LevelCompletedTextGUI b = layer.GetComponentInChildren<LevelCompletedTextGUI>();
		Assert.Equal( "12,500", b.Get<UILabel>( "Score" ).Text );

		// Pacman bounces off each pellet (once into the ghost); the ghost dies at the first and flees.
		Player.Run( 0.68f );
		Assert.True( b.pacman.localPosition.x > 50 && b.pacman.localPosition.x < 90 && b.ghost.localPosition.x < -15 );
		// The string holds the Components animation count, then pac_eat, pac_dead and ghost_start
		// plays, and whether the first pellet is still active.
		Assert.Equal( "2 2 1 1 False", b.Get<ANMootComponent>( "Components" ).startedAnimation + " " + Played( "pac_eat" ) + " " + Played( "pac_dead" ) + " " + Played( "ghost_start" ) + " " + b.Get<Transform>( "Pellet" ).gameObject.activeSelf );
	}

	// Lives, saves, vibrations, hurt sound, music, life-loss animation, power music stopped, wings,
	// restore and life timers, 0.5 s after the game fails level 7; after a tap and the buttons.
	[Theory]
	[InlineData( 5, 1, "4 111 TrueTrue-1 TrueFalseFalse", "Restart_Button", "4 111 FalseFalse-1 TrueFalseFalse Stopped 7 GameScene START 1" )]
	[InlineData( 1, 0, "0 101 TrueTrue-1 TrueFalseFalse", "Menu_Button", "0 101 FalseFalse-1 FalseTrueTrue Finished 0 MapScene LOSE 1" )]
	[InlineData( DataHolder.MAX_LIVES, 1, "99 001 FalseFalse-1 TrueFalseFalse", "Menu_Button", "99 001 FalseFalse0 TrueFalseFalse Finished 0 MapScene START 1" )]
	public void FailedTakesALifeUnlessUnlimitedATapStopsTheMusic( int lives, int vibration, string shown, string button, string tapped )
	{
		// The ghost starts at x = 20, ahead of pacman at 0.
		PopupLayer layer = Banner<LevelFailedTextGUI>( 20 );
		Component prefab = layer.p_levelFailedTextGUI;
		Scene.Make<SoundHolder>( "Sounds" ).clip_levelhurt = new AudioClip();
		Part<PackedSprite>( prefab, "Bgr_1 Bgr_2" );
		Part<UILabel>( prefab, "Text LevelFailed_LifesGUI" );
		Part<UIButtonMessage>( prefab, "Menu_Button Restart_Button" );
		MapLifesGUI l = Scene.Make<MapLifesGUI>( "Lifes" );
		Part<Animation>( l, "Main" ).AddClip( new AnimationClip(), "lose" );
		// Only Restore_Lives has its renderer turned off, and the LifeTime projection is off too;
		// the Menu row that loses the last life expects both to come back on.
		Part<PackedSprite>( l, "Wings_1_0 Wings_2_0 Restore_Lives" ).renderer.enabled = false;
		Part<Projection>( l, "LifeTime" ).enabled = false;
		layer.p_levelFailedTextGUI.p_MapLifesGUI = Player.Prefab( l );
		Scene.Make<LevelEnder_AB>( "LevelEnder" ).popupLayer = layer;
		Scene.StartLevel( new LevelSaveData { id = 7 }, 3, 4 );
		Data.Instance.lives = lives;
		Data.Instance.vibration = (LevelCompletedGUI_ch.eVibration)vibration;
		Lives.state = Lives.LivesState.START;
		// Baselines, so the state string shows only the saves and vibrations the failure adds.
		int saves = DataProvider.Get().saveCount, vibrations = Handheld.vibrations;
		Player.Step();

		LevelEnder_AB.Instance.FailLevel();
		Player.Run( 0.5f );
		LevelFailedTextGUI f = layer.GetComponentInChildren<LevelFailedTextGUI>();
		l = f.GetComponentInChildren<MapLifesGUI>();
		// In order: lives; new saves, new vibrations and hurt plays run together; banner music and
		// life-loss animation playing, then power_fade plays; wings, restore and life timer on.
		// With 5 lives and vibration 1 this reads 4 111 TrueTrue-1 TrueFalseFalse; at MAX_LIVES,
		// lives and saves stay unchanged and neither music nor animation plays.
		System.Func<string> state = () => Data.Instance.lives + " " + ( DataProvider.Get().saveCount - saves ) + ( Handheld.vibrations - vibrations ) + Played( "hurt" ) + " " + ( f.audio?.isPlaying ?? false )
			+ l.Get<Animation>( "Main" ).isPlaying + Played( "power_fade" ) + " " + l.Get<PackedSprite>( "Wings_1_0" ).renderer.enabled + l.Get<PackedSprite>( "Restore_Lives" ).renderer.enabled + l.Get<Projection>( "LifeTime" ).enabled;
		Assert.Equal( shown, state() );
		// Pacman catches the ghost running ahead of it, which turns back as a zombie.
		Assert.True( f.pacman.localPosition.x > 130 && f.ghost.localPosition.x < 0 && f.ghost.parent.animation.lastPlayed == "anim_zombie_bgr" );

		// The click should stop the music and animation, giving FalseFalse in every tapped row.
		// After 1.5 s the Text label shows, and then the buttons are pressed.
		Input.Click();
		Player.Step();
		Player.Run( 1.5f );
		Assert.True( f.Get<UILabel>( "Text" ).renderer.enabled );
		Press( f, button, "Menu_Button", "Restart_Button" );
		// Restart keeps level 7 in GameScene with Lives back at START. Menu finishes to MapScene,
		// leaving Lives at LOSE when the last life went and at START when lives are unlimited.
		Assert.Equal( tapped, state() + " " + Master.simulationState + " " + DataHolder.Data.last_level_id + " " + Application.loadedLevelName + " " + Lives.state + " " + Played( "button_click" ) );
	}
}
