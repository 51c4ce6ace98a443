/*
 * Builds minimal scenes for the main menu, the social events panel, the map background and several
 * small animators, then drives them with simulated pointer events and frame steps and checks what
 * ends up active, named, positioned or playing. Every test starts with Scene.Reset, because the
 * code under test reads shared static state such as Data.Instance, Application and SndFacade.
 * MakeMenu builds on Menu to add the GUIManager popup prefabs and the two episodes that the
 * play-button rules need. The xUnit "Player" collection keeps these tests from running in parallel
 * with the other tests in that collection, since they share that static state.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, the social events panel, the map background, the small animators.
/// </summary>
[Collection( "Player" )]
public class MenuTests
{
	/// <summary>
	/// Makes a named component with Scene.Make and passes it through Player.Prefab. Instances later
	/// shown from these prefabs carry the "(Clone)" suffix that Current compares against.
	/// </summary>
	static T Prefab<T>( string name ) where T : Component
	{
		return Player.Prefab( Scene.Make<T>( name ) );
	}

	/// <summary>
	/// Adds an empty GameObject under the parent. The tests use these as holders and markers that
	/// are looked up by name or by child index.
	/// </summary>
	static Transform Node( Component parent, string name )
	{
		Transform node = new GameObject( name ).transform;
		node.parent = parent.transform;
		return node;
	}

	/// <summary>
	/// Builds a pointer for the given event and passes it by ref to OnInput. The default is RELEASE
	/// because the play test shows that a PRESS alone loads nothing, while a RELEASE loads
	/// MapScene.
	/// </summary>
	static void Tap( UIButtonMessage button, POINTER_INFO.INPUT_EVENT evt = POINTER_INFO.INPUT_EVENT.RELEASE )
	{
		POINTER_INFO ptr = Scene.Pointer( evt );
		button.OnInput( ref ptr );
	}

	/// <summary>The main menu with its labels, buttons and sync display.</summary>
	internal static MainMenuGUI Menu()
	{
		// Children get fixed names so that menu.Get<T>( name ) finds them.
		MainMenuGUI menu = Scene.Make<MainMenuGUI>( "MainMenu" );
		foreach( string name in new[] { "Button_Play_Outline", "Button_Play_Text", "Copyright_Header" } )
			Scene.Child<UILabel>( menu, name );
		foreach( string name in new[] { "Button_Play", "Button_Facebook_Connect", "Button_More_Games" } )
			Scene.Child<UIButtonMessage>( menu, name );
		Node( menu, "MainMenu_SyncGUI" );
		menu.p_syncGUI = Prefab<SyncGUI>( "Sync" );
		// The sync prefab gets one child per SyncGUI.eType state name, and RefreshSyncGUI turns
		// these on and off by that name.
		foreach( string state in new[] { "syncronizing", "success", "failed" } )
			Node( menu.p_syncGUI, state );
		return menu;
	}

	/// <summary>
	/// The menu scene: the GUI manager with its popup prefabs, and the main menu shown and set up.
	/// Episode 1 is unlocked, episode 2 costs 10 coins.
	/// </summary>
	static MainMenuGUI MakeMenu( out GUIManager manager )
	{
		manager = Scene.Make<GUIManager>( "GUIManager" );
		// The manager's menu prefab is a second, separate Menu() instance. Backing out with no
		// earlier popup shows a fresh copy made from it.
		manager.p_MainMenuGUI = Player.Prefab( Menu() );
		manager.p_MainMenuFacebookGUI = Prefab<GUIPopup>( "Facebook" );
		manager.p_StoreGUI = Prefab<GUIPopup>( "Store" );
		manager.p_EpisodeGUI = Prefab<GUIPopup>( "Episode" );
		manager.p_AndroidExitGUI = Prefab<GUIPopup>( "AndroidExit" );
		manager.p_MessageBoxShort = Prefab<GUIMessageBoxShort>( "MessageBox" );
		// The message box needs Button_First because the coin test taps it to move on to the
		// store.
		Scene.Child<UIButtonMessage>( manager.p_MessageBoxShort, "Button_First" );

		MainMenuGUI menu = Menu();
		// Episode ids 1 and 2 both cost 10, and only id 1 is unlocked. The coin test relies on
		// this: 5 coins is below the cost and 10 is enough.
		for( int i = 1; i <= 2; i++ )
			Data.Instance.episodes.Add( new Episode( (Episode.eID)i, null, null, null, 0, 0 ) { unlocked = i == 1, cost = 10 } );
		// The menu is shown through the manager before Init, so it is the current popup that later
		// popups stack on.
		manager.ShowGUIPopup( menu );
		menu.Init();
		return menu;
	}

	static string Current( GUIManager manager )
	{
		return manager.GetCurrentGUIPopup().name;
	}

	[Fact]
	public void MainMenuPlaysShowsFacebookSyncStateAndGoesBack()
	{
		Scene.Reset();
		GUIManager manager;
		MainMenuGUI menu = MakeMenu( out manager );

		Assert.Equal( "Key_0063", menu.Get<UILabel>( "Button_Play_Text" ).Text );
		Assert.Equal( "Key_1678", menu.Get<UILabel>( "Copyright_Header" ).Text );
		Assert.False( menu.Get<UIButtonMessage>( "Button_More_Games" ).IsVisible );

		// Connecting to Facebook opens its popup over the menu and deactivates the menu. Back
		// returns to the very same menu instance and reactivates it.
		Tap( menu.Get<UIButtonMessage>( "Button_Facebook_Connect" ) );
		Assert.Equal( "Facebook(Clone)", Current( manager ) );
		Assert.False( menu.gameObject.activeSelf );
		menu.OnBackButton();
		Assert.Same( menu, manager.GetCurrentGUIPopup() );
		Assert.True( menu.gameObject.activeSelf );

		// Two refreshes leave two sync displays in the holder. The newer one, at index 1, shows
		// only its "failed" node, and both have removed themselves by the end of Player.Run( 3 ).
		menu.RefreshSyncGUI( SyncGUI.eType.syncronizing );
		menu.RefreshSyncGUI( SyncGUI.eType.failed );
		Transform holder = menu.Get<Transform>( "MainMenu_SyncGUI" );
		Assert.Equal( 2, holder.childCount );
		Transform shown = holder.GetChild( 1 );
		Assert.True( shown.Find( "failed" ).gameObject.activeSelf );
		Assert.False( shown.Find( "syncronizing" ).gameObject.activeSelf );
		Assert.False( shown.Find( "success" ).gameObject.activeSelf );
		Player.Run( 3 );
		Assert.Equal( 0, holder.childCount );

		// Back with no earlier popup shows the menu anew, set up.
		menu.OnBackButton();
		// The current popup is now a different instance, so the local reference is replaced before
		// its labels are checked.
		menu = (MainMenuGUI)manager.GetCurrentGUIPopup();
		Assert.Equal( "Key_0063", menu.Get<UILabel>( "Button_Play_Text" ).Text );
		// After Scene.Reset no level has been loaded, so loadedLevelName is empty. A PRESS leaves
		// it that way; only the release loads MapScene.
		Tap( menu.Get<UIButtonMessage>( "Button_Play" ), POINTER_INFO.INPUT_EVENT.PRESS );
		Assert.Equal( "", Application.loadedLevelName );
		Tap( menu.Get<UIButtonMessage>( "Button_Play" ) );
		Assert.Equal( "MapScene", Application.loadedLevelName );
	}

	[Fact]
	public void MainMenuPlayFollowsLockCoinsSoundAndSaveState()
	{
		Scene.Reset();
		GUIManager manager;
		MainMenuGUI menu = MakeMenu( out manager );
		UIButtonMessage play = menu.Get<UIButtonMessage>( "Button_Play" );
		// The finally block sets SndFacade.isFinished back to true even when an assertion fails,
		// so later tests in the collection are not blocked by the sound check.
		try
		{
			// Episode 2 is locked and 5 coins is below its cost of 10, so play shows the message
			// box. Its first button opens the store, and two backs (store, then message box)
			// return to the menu.
			Data.Instance.activeEpisode = 2;
			Data.Instance.coins = 5;
			Tap( play );
			Assert.Equal( "MessageBox(Clone)", Current( manager ) );
			Tap( manager.GetCurrentGUIPopup().Get<UIButtonMessage>( "Button_First" ) );
			Assert.Equal( "Store(Clone)", Current( manager ) );
			menu.OnBackButton();
			menu.OnBackButton();
			Assert.Same( menu, manager.GetCurrentGUIPopup() );

			// At exactly the cost of 10, play opens the Episode popup instead of the message box.
			Data.Instance.coins = 10;
			Tap( play );
			Assert.Equal( "Episode(Clone)", Current( manager ) );
			menu.OnBackButton();

			Data.Instance.activeEpisode = 1;
			// With an unlocked episode but an unfinished sound, play does nothing.
			SndFacade.isFinished = false;
			Tap( play );
			Assert.Equal( "", Application.loadedLevelName );

			SndFacade.isFinished = true;
			// On Android with a save error, play shows the AndroidExit popup and loads nothing.
			// Once IsOfflineBackup is also set, play loads MapScene even though the save error
			// stays set.
			Application.platform = RuntimePlatform.Android;
			PersistentSingleton<BackFacade>.Instance.IsSaveError = true;
			Tap( play );
			Assert.Equal( "AndroidExit(Clone)", Current( manager ) );
			Assert.Equal( "", Application.loadedLevelName );
			menu.OnBackButton();

			PersistentSingleton<BackFacade>.Instance.IsOfflineBackup = true;
			Tap( play );
			Assert.Equal( "MapScene", Application.loadedLevelName );
		}
		finally
		{
			SndFacade.isFinished = true;
		}
	}

	/// <summary>
	/// Returns count events for "user0" up to "user{count-1}".
	/// </summary>
	static List<SocialPlayerEvent> Events( int count )
	{
		List<SocialPlayerEvent> events = new List<SocialPlayerEvent>();
		for( int i = 0; i < count; i++ )
			events.Add( new SocialPlayerEvent( "user" + i, "sent a gift" ) );
		return events;
	}

	[Fact]
	public void SocialEventsPanelBuildsRowsAndOpensOnce()
	{
		Scene.Reset();
		SocialUserEventsGUI panel = Scene.Make<SocialUserEventsGUI>( "Events" );
		UIScrollList list = panel.socialuserevent_scr_list = Scene.Child<UIScrollList>( panel, "List" );
		panel.p_SocialUserEventItemGUI = Prefab<SocialUserEventItemGUI>( "Row" );
		// The open button is made as a separate object rather than a child of the panel, so it
		// stays active and tappable while the panel is hidden.
		panel.btn_open = Scene.Make<UIButtonMessage>( "Open" );
		panel.btn_close = Scene.Child<UIButtonMessage>( panel, "Close" );

		// Init builds one row per event after a step and leaves the panel hidden.
		panel.Init( Events( 2 ) );
		Player.Step();
		Assert.Equal( 2, list.transform.childCount );
		Assert.False( panel.gameObject.activeSelf );

		// A RELEASE does not open the panel, only a TAP does. Two TAPs in a row still leave it
		// open, so open does not toggle.
		Tap( panel.btn_open, POINTER_INFO.INPUT_EVENT.RELEASE );
		Assert.False( panel.gameObject.activeSelf );
		Tap( panel.btn_open, POINTER_INFO.INPUT_EVENT.TAP );
		Tap( panel.btn_open, POINTER_INFO.INPUT_EVENT.TAP );
		Assert.True( panel.gameObject.activeSelf );
		Tap( panel.btn_close, POINTER_INFO.INPUT_EVENT.TAP );
		Assert.False( panel.gameObject.activeSelf );
		Tap( panel.btn_open, POINTER_INFO.INPUT_EVENT.TAP );
		Assert.True( panel.gameObject.activeSelf );

		// ReInit with three events leaves three rows, not five, so the old rows are replaced. The
		// row named "2" exists, and the panel stays open.
		panel.ReInit( Events( 3 ) );
		Player.Step();
		Assert.Equal( 3, list.transform.childCount );
		Assert.NotNull( list.transform.Find( "2" ).GetComponent<SocialUserEventItemGUI>() );
		Assert.True( panel.gameObject.activeSelf );
	}

	[Fact]
	public void MapBackgroundShowsActiveEpisodeGhostsGreynessAndAnimations()
	{
		Scene.Reset();
		Backgrounds map = Scene.Make<Backgrounds>( "Map" );
		List<GameObject>[] markers = new List<GameObject>[4];
		GameObject[] prefabs = new GameObject[4];
		// Four colour groups each get two markers at localPosition ( c, m, 0 ) and one
		// "Ghost"-tagged prefab. Afterwards each group has four children: the two markers plus two
		// ghosts.
		for( int c = 0; c < 4; c++ )
		{
			Transform group = Node( map, "Group" + c );
			markers[c] = new List<GameObject>();
			for( int m = 0; m < 2; m++ )
			{
				markers[c].Add( Node( group, "Marker" ).gameObject );
				markers[c][m].transform.localPosition = new Vector3( c, m, 0 );
			}
			prefabs[c] = Prefab<GhostController>( "Ghost" + c ).gameObject;
			prefabs[c].tag = "Ghost";
		}
		map.blue_ghosts_positions = markers[0];
		map.orange_ghosts_positions = markers[1];
		map.pink_ghosts_positions = markers[2];
		map.red_ghosts_positions = markers[3];
		map.p_blue_ghost = prefabs[0];
		map.p_orange_ghost = prefabs[1];
		map.p_pink_ghost = prefabs[2];
		map.p_red_ghost = prefabs[3];

		map.episodeObjects = new List<GameObject>();
		map.themeCheckpoints = new List<Backgrounds.ThemeCheckpoint>();
		for( int e = 1; e <= 4; e++ )
		{
			map.episodeObjects.Add( new GameObject( "Episode" + e ) );
			// Episode e gets thresholds { 0, 10e, 20e }, so episode 3 has { 0, 30, 60 }.
			map.themeCheckpoints.Add( new Backgrounds.ThemeCheckpoint { thresholds = new float[] { 0, 10 * e, 20 * e } } );
			Data.Instance.episodes.Add( new Episode( (Episode.eID)e, null, null, null, 0, 0 ) );
			Data.Instance.islands.Add( new Data.Island() );
		}
		// Episode 1's object gets eight animations with clips ghost_-2 through ghost_5. Only
		// ghost_3, ghost_4 and ghost_5 (i >= 5) are expected to be playing.
		for( int i = 0; i < 8; i++ )
			Scene.Child<Animation>( map.episodeObjects[0].transform, "Anim" + i ).AddClip( new AnimationClip(), "ghost_" + ( i - 2 ) );
		// Tile0 sits at y = 10 and Tile1 at y = 0. With t = 0.5 and active episode 3, they end at
		// saturations 35 and 15.
		map.mapTiles = new List<VertexColorer> { Scene.Make<VertexColorer>( "Tile0", new Vector3( 0, 10, 0 ) ), Scene.Make<VertexColorer>( "Tile1" ) };
		map.t = 0.5f;
		Data.Instance.activeEpisode = 3;
		Player.Step();

		map.Init();
		Player.Step();

		for( int c = 0; c < 4; c++ )
		{
			Transform group = markers[c][0].transform.parent;
			Assert.Equal( 4, group.childCount );
			// The ghost at child index 3 stands at the second marker's position. Only the blue
			// group (c == 0) has its ghosts active.
			Assert.Equal( markers[c][1].transform.position, group.GetChild( 3 ).position );
			Assert.Equal( c == 0, group.GetChild( 2 ).gameObject.activeSelf );
			Assert.Equal( c == 0, group.GetChild( 3 ).gameObject.activeSelf );
		}
		for( int e = 0; e < 4; e++ )
			Assert.Equal( e == 2, map.episodeObjects[e].activeSelf );
		Assert.Equal( 35f, map.mapTiles[0].saturation );
		Assert.Equal( 15f, map.mapTiles[1].saturation );
		for( int i = 0; i < 8; i++ )
			Assert.Equal( i >= 5, map.episodeObjects[0].transform.GetChild( i ).animation.IsPlaying( "ghost_" + ( i - 2 ) ) );
	}

	[Fact]
	public void AnimatorsFollowTheClock()
	{
		Scene.Reset();
		// "past" starts at x = 1200 and is destroyed after one step, while "drifting" survives
		// that step. By the end of the 450 steps drifting is gone. "slow" stops somewhere between
		// 1295 and 1400 and does not move on a further step.
		CloudAnim drifting = Scene.Make<CloudAnim>( "Cloud", new Vector3( 1400, 0, 0 ) );
		CloudAnim slow = Scene.Make<CloudAnim>( "Slow", new Vector3( 1400, 0, 0 ) );
		CloudAnim past = Scene.Make<CloudAnim>( "Past", new Vector3( 1200, 0, 0 ) );
		drifting.PlayAnim( -10, 2 );
		slow.PlayAnim( -1, 0.5f );
		past.PlayAnim( -1, 1 );
		PackedSprite eye = Scene.Make<PackedSprite>( "Eye" );
		eye.gameObject.AddComponent<EyeAnim>();
		PackedSprite flash = Scene.Make<SpriteFlashAnim>( "Flash" ).gameObject.AddComponent<PackedSprite>();
		Material gate = Scene.Make<Gate3_Blinking>( "Gate" ).gameObject.AddComponent<MeshRenderer>().material;
		LoseLifeAnimationFix hearts = Scene.Make<LoseLifeAnimationFix>( "Hearts" );
		hearts.brokenHearts = new MeshRenderer[] { Scene.Make<MeshRenderer>( "Heart0" ), Scene.Make<MeshRenderer>( "Heart1" ) };

		// The eye frame is recorded every step, and the highest flash and gate alpha values are
		// kept.
		List<int> frames = new List<int>();
		float maxFlash = 0, maxGate = 0;
		for( int i = 0; i < 450; i++ )
		{
			Player.Step();
			frames.Add( eye.frame );
			maxFlash = Mathf.Max( maxFlash, flash.color.a );
			maxGate = Mathf.Max( maxGate, gate.color.a );
			if( i == 0 )
				Assert.True( past == null && drifting != null );
			// At step 100 the flash alpha is below 0.9 and the gate alpha below 0.1. Over the
			// whole run they reach 1 and above 0.99, so both change over time rather than staying
			// fixed.
			if( i == 100 )
				Assert.True( flash.color.a < 0.9f && gate.color.a < 0.1f );
		}
		Assert.True( drifting == null );
		float x = slow.transform.localPosition.x;
		Assert.True( x > 1295 && x < 1400 );
		Player.Step();
		Assert.Equal( x, slow.transform.localPosition.x );
		// On the default platform the eye shows frame 2 at step 110 and frame 1 at some point. On
		// iPhone the same checks give 1 and 0.
		Assert.Equal( 2, frames[110] );
		Assert.Contains( 1, frames );
		Assert.True( maxFlash == 1 && maxGate > 0.99f );
		foreach( MeshRenderer heart in hearts.brokenHearts )
			Assert.Equal( 0, heart.material.color.a );

		// The platform is left set to iPhone after this test.
		Application.platform = RuntimePlatform.IPhonePlayer;
		PackedSprite iphoneEye = Scene.Make<PackedSprite>( "Eye" );
		iphoneEye.gameObject.AddComponent<EyeAnim>();
		frames.Clear();
		for( int i = 0; i < 450; i++ )
		{
			Player.Step();
			frames.Add( iphoneEye.frame );
		}
		Assert.Equal( 1, frames[110] );
		Assert.Contains( 0, frames );
	}

	[Fact]
	public void LevelEndCounterReplaysTheDigitOncePerSecond()
	{
		Scene.Reset();
		// The culture is pinned to invariant so that the result does not depend on the machine's
		// culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		LevelEndCounterGUI counter = Scene.Make<LevelEndCounterGUI>( "Counter" );
		Animation anim = counter.anim = counter.gameObject.AddComponent<Animation>();
		anim.AddClip( new AnimationClip(), "counter_num_9" );
		// Init starts the counter_num_9 clip.
		counter.Init();
		Assert.True( anim.isPlaying );

		List<float> replays = new List<float>();
		foreach( float time in new float[] { 5.0f, 4.9f, 4.5f, 4.1f, 4.0f, 4.0f, 3.9f, 3.1f, 2.9f, 2.8f } )
		{
			// The animation is stopped before each SetTime, so isPlaying afterwards shows whether
			// that particular call started it again.
			anim.Stop();
			counter.SetTime( time );
			if( anim.isPlaying )
				replays.Add( time );
		}
		// Rounded up to whole seconds, the times go 5,5,5,5,4,4,4,4,3,3. A replay happens only
		// where that value drops, at 4.0 and 2.9; the repeated 4.0 does not replay.
		Assert.Equal( new float[] { 4.0f, 2.9f }, replays );
	}
}
