/*
 * Tests the in-game popup layer: a battle GUI whose PopupLayer holds prefabs built by Layer, each
 * with a background sprite and named animation clips. Tests show popups, advance time with
 * Player.Run and Player.Step, tap buttons with one shared TAP pointer, and find the live instances
 * under the layer with In. Static fields carry the save-me state: SaveMe fills the dead character
 * and resets the counters, and Offer reuses them, so SaveMe must run first. Every test starts from
 * Scene.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The popup layer and its start-game, pause, OK, quit, ready and save-me popups.
/// </summary>
[Collection( "Player" )]
public class PopupTests
{
	/// <summary>
	/// A single static TAP pointer is used for every tap. Because it is passed by ref, any change
	/// OnInput makes to it carries into later taps.
	/// </summary>
	static POINTER_INFO tap = Scene.Pointer( POINTER_INFO.INPUT_EVENT.TAP );

	/// <summary>
	/// Finds the Button with that name in the popup and sends it the shared tap.
	/// </summary>
	static void Tap( GUILayer popup, string button ) { popup.Get<Button>( button ).OnInput( ref tap ); }

	/// <summary>
	/// GetComponentInChildren returns the first match. With two OK popups this is the one shown
	/// first, whose callback the OK test counts.
	/// </summary>
	static T In<T>( Component layer ) where T : Component { return layer.GetComponentInChildren<T>(); }

	static GameObject Part( Component parent, string name ) { return Scene.Child<PackedSprite>( parent, name ).gameObject; }

	/// <summary>A popup prefab: the popup, its background and its clips of a second each.</summary>
	static T Prefab<T>( string name, params string[] clips ) where T : GUIPopup
	{
		T p = Scene.Make<T>( name );
		// Every popup prefab gets a "Bg" background sprite, and each clip is added to one
		// Animation under the given name.
		p.ps_bg = Scene.Child<PackedSprite>( p, "Bg" );
		Animation anim = p.gameObject.AddComponent<Animation>();
		foreach( string clip in clips )
			anim.AddClip( new AnimationClip(), clip );
		return Player.Prefab( p );
	}

	/// <summary>The in-game GUI and its popup layer with the prefabs of the popups.</summary>
	static PopupLayer Layer()
	{
		// The layer belongs to a GUIBattle_AM, which Offer later gets from the GUI stack. The
		// layer's position ( 3, 4 ) is where About appears.
		PopupLayer layer = Scene.Make<GUIBattle_AM>( "Battle" ).popupLayer = Scene.Make<PopupLayer>( "Popups", new Vector3( 3, 4, 0 ) );
		layer.p_popupOkGUI = Prefab<PopupOkGUI>( "Ok", "popup_anim_02", "popup_anim_06" );
		// The OK text label carries the textId IDS_OK, which the localization test replaces with
		// "Okay".
		Scene.Child<UILabel>( layer.p_popupOkGUI, "Text" ).textId = "IDS_OK";
		layer.p_optionsGUI = Prefab<OptionsGUI>( "Options" );
		layer.p_AboutGUI = Prefab<AboutGUI>( "About" );
		layer.p_readyPopupGUI = Prefab<ReadyPopupGUI>( "Ready", "popup_anim_01" );
		layer.p_QuitPopupGUI = Prefab<QuitPopupGUI>( "Quit" );
		layer.p_QuitPopupGUI.ps_middle = Scene.Child<PackedSprite>( layer.p_QuitPopupGUI, "Middle" );
		PauseGUI pause = layer.p_pauseGUI = Prefab<PauseGUI>( "Pause", "popup_anim_03", "popup_anim_04" );
		Animation stars = Scene.Child<Animation>( pause, "Stars" );
		stars.AddClip( new AnimationClip(), "ready_popup_rot" );
		// All three star references point at one object that has the ready_popup_rot clip. Both
		// task icons share one renderer with its own material.
		pause.go_star_comp_1 = pause.go_star_comp_2 = pause.go_star_comp_3 = stars.gameObject;
		( pause.task2Icon = pause.task3Icon = Scene.Child<MeshRenderer>( pause, "Task" ) ).sharedMaterial = new Material();
		Part( pause, "GreenBar" );
		Player.Step();
		return layer;
	}

	[Fact]
	public void LayerShowsRegistersRefreshesAndClosesItsPopups()
	{
		Scene.Reset();
		PopupLayer layer = Layer();
		// Four show calls leave three entries with BackButtonManager.
		layer.ShowPauseGUI( new LevelSaveData() );
		layer.ShowPauseGUI( new LevelSaveData() );
		layer.ShowAboutGUI();
		layer.ShowPopupOkGUI( "", delegate() { } );
		Player.Run( 2.5f );
		GUIPopup pause = In<PauseGUI>( layer ), about = In<AboutGUI>( layer ), ok = In<PopupOkGUI>( layer );
		// About is placed at the layer's x and y, with z one greater than pause's z.
		Assert.Equal( new Vector3( 3, 4, pause.transform.position.z + 1 ), about.transform.position );
		Assert.Equal( 3, BackButtonManager.Instance.guis.Count );

		// A text asset is registered for a "Popups" language. Refreshing twice still leaves
		// exactly one caption mesh with "Game\nIDS_PAUSEGUI_CAPTION2": the known key is replaced
		// and the unknown one stays as its id.
		Resources.Register( "Localization/Popups", new TextAsset( "IDS_OK=Okay\nIDS_PAUSEGUI_CAPTION1=Game" ) );
		LocalizationStore.language = "Popups";
		layer.RefreshLocalization();
		layer.RefreshLocalization();
		LocalizationStore.language = "English";
		layer.CloseAboutGUI();
		Player.Step();
		Assert.Equal( "Okay", ok.Get<UILabel>( "Text" ).Text );
		Assert.Single( pause.GetComponentsInChildren<TextMesh>(), l => l.text == "Game\nIDS_PAUSEGUI_CAPTION2" );
		// Closing About destroys it and drops the back-button entries to 2. Pause stays, and
		// analytics records only About's show and close.
		Assert.True( about == null && pause != null && BackButtonManager.Instance.guis.Count == 2 );
		Assert.Equal( new[] { "ShowAboutGUI", "CloseAboutGUI" }, JFFAnalytics.Instance.events );
	}

	[Fact]
	public void LayerStacksWarningsAndAddsTheNewPacReward()
	{
		Scene.Reset();
		PopupLayer layer = Scene.Make<PopupLayer>( "Popups" );
		// Each call adds another warning from the registered resource, so two calls leave two
		// warnings.
		Resources.Register( "_GUI/Prefabs/NoInternetConnectionWarning", Scene.Make<GUIInfo>( "Warning" ).gameObject );
		layer.ShowInternetReachWarning();
		layer.ShowInternetReachWarning();
		Assert.Equal( 2, layer.GetComponentsInChildren<GUIInfo>().Length );

		MapGUI map = Scene.Make<MapGUI>( "Map" );
		layer.p_MapGUINewPacPopup = Prefab<MapGUINewPacPopup>( "NewPac" );
		PacmanManager.Instance = new PacmanManager();
		MapLevelGUI mlg = Scene.Make<MapLevelGUI>( "Level" );
		mlg.levelSaveData = new LevelSaveData { episodeId = Episode.eID.episode_2 };
		mlg.elementType = LevelElement.eElementType.BOSS;
		Player.Step();
		// A BOSS in episode 2 and then a GOAL in episode 3 each add one character to the manager,
		// Pookaloo and then Glowman. Map input is enabled at the end.
		layer.ShowMapGUINewPacPopup( mlg );
		layer.DestroyMapGUINewPacPopup();
		mlg.elementType = LevelElement.eElementType.GOAL;
		mlg.levelSaveData.episodeId = Episode.eID.episode_3;
		Player.Step();
		layer.ShowMapGUINewPacPopup( mlg );
		Assert.Equal( new[] { (int)Master.CharacterType.Pookaloo, (int)Master.CharacterType.Glowman }, PacmanManager.Instance.managedPacmans );
		Assert.True( map._inputEnabled );
	}

	/// <summary>
	/// Arguments alternate a string id and a boxed float time. Passing an int such as 30 instead of
	/// 30f would fail the (float) unbox cast, and an odd count would index past the end.
	/// </summary>
	static LevelSaveData Scores( params object[] idTime )
	{
		LevelSaveData lsd = new LevelSaveData { LevelCompleted = true };
		for( int i = 0; i < idTime.Length; i += 2 )
			lsd.FriendsScore.Add( new SocialLevelScore { PlayerID = (string)idTime[i], Time = (float)idTime[i + 1] } );
		return lsd;
	}

	[Fact]
	public void StartGamePopupListsTheThreeFastestFriendsOrHidesThem()
	{
		Scene.Reset();
		PopupLayer layer = Layer();
		StartGamePopupGUI s = layer.p_startGamePopupGUI = Prefab<StartGamePopupGUI>( "Start" );
		s.go_star_comp_1 = s.go_star_comp_2 = s.go_star_comp_3 = Part( s, "Stars" );
		s.panel_1 = Scene.Child<PackedSprite>( s, "P1" );
		s.panel_2 = s.panel_3 = Scene.Child<PackedSprite>( s, "P2" );
		s.go_friends_comp = Part( s, "Friends" );
		s.friends_scr_list = Scene.Child<UIScrollList>( s.go_friends_comp.transform, "List" );
		LevelCompletedFriendGUI row = s.p_levelCompletedFriendGUI = Player.Prefab( Scene.Make<LevelCompletedFriendGUI>( "Row" ) );
		row.score_lbl = Scene.Child<TextMesh>( row, "Score" );
		row.name_lbl = Scene.Child<TextMesh>( row, "Name" );
		SocialManager social = Scene.Make<SocialManager>( "Social" );
		// The player is "Me" (id 1) with friends 2 to 4. Of the times 2→30, 3→10, 99→15, 1→20 and
		// 4→40, the unknown id 99 is dropped. The rest are sorted fastest first and cut to three,
		// giving Cy 10, Me 20 and Bea 30 with two decimals.
		social.SignIn( new SocialPlayer( "1", "Me" ), new SocialPlayer( "2", "Bea" ), new SocialPlayer( "3", "Cy" ), new SocialPlayer( "4", "Dan" ) );
		layer.ShowStartGamePopupGUI( Scores( "2", 30f, "3", 10f, "99", 15f, "1", 20f, "4", 40f ) );
		Player.Run( 0.1f );
		s = In<StartGamePopupGUI>( layer );
		Assert.Equal( new[] { "10.00 Cy", "20.00 Me", "30.00 Bea" }, s.GetComponentsInChildren<LevelCompletedFriendGUI>().Select( r => r.score_lbl.text + " " + r.name_lbl.text ) );
		// With friends shown, panel_1 sits at x = 56. Once the friends are hidden it moves to x =
		// 76.
		Assert.Equal( 56, s.panel_1.transform.localPosition.x );
		Assert.True( s._inputEnabled && !s.go_star_comp_1.activeSelf && s.go_friends_comp.activeSelf );

		layer.CloseStartGamePopupGUI();
		// A null FriendsScore still gives a single row, for the signed-in player "Me".
		LevelSaveData unsaved = Scores();
		unsaved.FriendsScore = null;
		layer.ShowStartGamePopupGUI( unsaved );
		Player.Step();
		Assert.Equal( "Me", In<LevelCompletedFriendGUI>( layer ).name_lbl.text );
		layer.CloseStartGamePopupGUI();
		// After sign-out the friends part is hidden.
		social.SignOut();
		layer.ShowStartGamePopupGUI( Scores( "2", 30f ) );
		Player.Step();
		s = In<StartGamePopupGUI>( layer );
		Assert.False( s.go_friends_comp.activeSelf );
		Assert.Equal( 76, s.panel_1.transform.localPosition.x );
	}

	[Fact]
	public void PauseShowsStarsThenClosesOpensOptionsEndsAndRestarts()
	{
		Scene.Reset();
		LevelSaveData lsd = new LevelSaveData { id = 7, stars = 3 };
		Scene.StartLevel( lsd, 3, 3 );
		PopupLayer layer = Layer();
		// The level-failed prefab gets the parts and named children it uses. The ender points at
		// this layer, and lives are set to the maximum.
		LevelFailedTextGUI f = layer.p_levelFailedTextGUI = Player.Prefab( Scene.Make<LevelFailedTextGUI>( "Failed" ) );
		f.pacman = f.ghost = Scene.Child<LevelCompletedTextGUI_ch>( f, "Pac" ).transform;
		f.tiled1 = f.tiled2 = f.anim_bgr = Scene.Child<PackedSprite>( f, "Tiled" );
		Scene.Child<UILabel>( f, "Text" );
		Scene.Child<UIButtonMessage>( f, "Menu_Button" );
		Scene.Child<UIButtonMessage>( f, "Restart_Button" );
		Part( f, "LevelFailed_LifesGUI" );
		f.p_MapLifesGUI = Player.Prefab( Scene.Make<MapLifesGUI>( "Lifes" ) );
		Scene.Make<LevelEnder_AB>( "Ender" ).popupLayer = layer;
		Data.Instance.lives = DataHolder.MAX_LIVES;
		layer.ShowPauseGUI( lsd );
		PauseGUI pause = In<PauseGUI>( layer );
		// A close tap straight after showing does not close the pause, since it is still used
		// afterwards. After 2.5 s the stars clip is at 0.4 s and the green bar shows frame 3.
		Tap( pause, "Btn_Close" );
		Player.Run( 2.5f );
		Assert.Equal( 0.4f, pause.go_star_comp_2.GetComponent<Animation>()["ready_popup_rot"].time, 4 );
		Assert.Equal( 3, pause.Get<PackedSprite>( "GreenBar" ).frame );

		// A LOCKED options button ignores the tap. Once it is OFF, Options opens. End shows an OK
		// popup, and OK finishes the simulation and shows the level-failed text.
		pause.Get<Button>( "Btn_Options" ).SetState( Button.eState.LOCKED );
		Tap( pause, "Btn_Options" );
		Player.Step();
		Assert.Null( In<OptionsGUI>( layer ) );
		pause.Get<Button>( "Btn_Options" ).SetState( Button.eState.OFF );
		Tap( pause, "Btn_Options" );
		Tap( pause, "Btn_End" );
		Player.Run( 2.5f );
		Assert.NotNull( In<OptionsGUI>( layer ) );
		Tap( In<PopupOkGUI>( layer ), "Btn_Ok" );
		Player.Run( 2.5f );
		Assert.Equal( Master.SimulationState.Finished, Master.simulationState );
		Assert.NotNull( In<LevelFailedTextGUI>( layer ) );

		// Restart sets IsSkipMap, loads GameScene and records level id 7 as the last level. A
		// later close destroys the pause, leaving two back-button entries.
		Tap( pause, "Btn_Restart" );
		Assert.True( GameGlobals.IsSkipMap && Application.loadedLevelName == "GameScene" && DataHolder.Data.last_level_id == 7 );
		Tap( pause, "Btn_Close" );
		Player.Step();
		Assert.True( pause == null && BackButtonManager.Instance.guis.Count == 2 );
	}

	[Fact]
	public void OkFadesOutThenRunsItsCallbackQuitQuitsAndReadyFadesIn()
	{
		Scene.Reset();
		PopupLayer layer = Layer();
		int oks = 0, others = 0;
		// In picks the first popup, the one counting oks. After the later taps, oks is still 0 at
		// 1.5 s and 1 a second later. The second popup's callback never runs, and only that popup
		// remains.
		layer.ShowPopupOkGUI( "", delegate() { oks++; } );
		layer.ShowPopupOkGUI( "", delegate() { others++; } );
		PopupOkGUI ok = In<PopupOkGUI>( layer );
		Tap( ok, "Btn_Ok" );
		Player.Run( 2.5f );
		Tap( ok, "Btn_Ok" );
		Tap( ok, "Btn_Ok" );
		Player.Run( 1.5f );
		Assert.Equal( 0, oks );
		Player.Run( 1.0f );
		Assert.True( oks == 1 && others == 0 );
		Assert.Single( layer.GetComponentsInChildren<PopupOkGUI>() );

		layer.ShowQuitPopupGUI();
		// Tapping the quit popup's middle sprite requests that the application quit.
		In<QuitPopupGUI>( layer ).ps_middle.OnInput( ref tap );
		Assert.True( Application.quitRequested );

		// The ready popup plays popup_anim_01 with input off at 0.5 s and has input on by 1.5 s.
		layer.ShowReadyPopupGUI();
		ReadyPopupGUI ready = In<ReadyPopupGUI>( layer );
		Player.Run( 0.5f );
		Assert.True( ready.GetComponent<Animation>().IsPlaying( "popup_anim_01" ) && !ready._inputEnabled );
		Player.Run( 1.0f );
		Assert.True( ready._inputEnabled );
	}

	/// <summary>
	/// These count the rescue and end callbacks, and dead is the inactive character every offer is
	/// made for.
	/// </summary>
	static int rescued, ended;
	static Character dead;

	/// <summary>The save-me popup (cherry button, end counter sound) shown for a dead character.</summary>
	static SaveMePopupGUI SaveMe( int cherries )
	{
		// The counters are reset here because they are static and shared across tests.
		rescued = ended = 0;
		PopupLayer layer = Layer();
		SaveMePopupGUI s = layer.p_SaveMePopupGUI = Prefab<SaveMePopupGUI>( "SaveMe" );
		s.timerMat = new Material();
		s.go_bgr = Player.Prefab( new GameObject( "Bgr" ) );
		s.background = Part( s, "Background" );
		IAP_CherryButton rescue = Scene.Child<IAP_CherryButton>( s, "Btn_Rescue" );
		rescue.costLabel = Scene.Child<TextMesh>( rescue, "Cost" );
		// The endCounter AudioSource sits under a "SoundManager"-tagged object, where the test
		// later finds it by tag.
		Scene.Child<AudioSource>( new GameObject( "Sound" ) { tag = "SoundManager" }.transform, "endCounter" );
		CloudSaveController.GetPlayerNetworkData().saveData.cherry = cherries;
		dead = Example.MakeCharacter( Vector3.zero );
		dead.gameObject.SetActive( false );
		Offer();
		return In<SaveMePopupGUI>( layer );
	}

	static void Offer()
	{
		( (GUIBattle_AM)GUILayer.GetGUIStackManager()[0] ).ShowSaveMePopupGUI( dead, delegate() { rescued++; }, delegate() { ended++; }, Vector3.zero );
	}

	[Fact]
	public void SaveMeRescuesWithCherriesElseOffersAgainAndEndsTheGameAfterFiveSlowedSeconds()
	{
		Scene.Reset();
		SaveMePopupGUI s = SaveMe( 4 );
		AudioSource counter = In<AudioSource>( GameObject.FindGameObjectWithTag( "SoundManager" ).transform );
		// Counts the playing "endCounter(Clone)" copies. The original source's playCount stays 0,
		// so the sound plays only as copies.
		System.Func<int> counting = () => Object.FindObjectsOfType( typeof( AudioSource ) ).Count( a => a.name == "endCounter(Clone)" && ( (AudioSource)a ).isPlaying );
		// With 4 cherries the rescue cost label reads 5. After SetEnded, a rescue tap makes a
		// second offer at ( 510, 354, 0 ), and two counter copies are then playing.
		Assert.Equal( "5", s.Get<TextMesh>( "Cost" ).text );
		Player.Run( 0.1f );
		Tap( s, "Btn_Rescue" );
		s.SetEnded();
		Tap( s, "Btn_Rescue" );
		SaveMePopupGUI offer = s.transform.parent.GetComponentsInChildren<SaveMePopupGUI>().Last();
		Assert.Equal( new Vector3( 510, 354, 0 ), offer.transform.position );
		Assert.True( counting() == 2 && counter.playCount == 0 );

		CloudSaveController.GetPlayerNetworkData().saveData.cherry = 5;
		// With 5 cherries, two taps rescue once. Time is slowed to a scale of 0.05 before end
		// runs, and end comes only after the further Run( 15, 0.5f ).
		Tap( s, "Btn_Rescue" );
		Tap( s, "Btn_Rescue" );
		Player.Run( 90, 0.5f );
		Assert.True( rescued == 1 && ended == 0 && Time.timeScale == 0.05f );
		Player.Run( 15, 0.5f );
		Assert.True( rescued == 1 && ended == 1 );
		PopupLayer layer = s.transform.parent.GetComponent<PopupLayer>();
		// Closing removes the newest offer but not the first popup, and one counter copy keeps
		// playing.
		layer.CloseSaveMePopupGUI();
		Player.Step();
		Assert.True( offer == null && counter != null && s != null && counting() == 1 );

		// A later offer fades in; a choice tapped during the fade-in runs once.
		foreach( string clip in new[] { "popup_savemepopap_anim_01", "popup_savemepopap_anim_03" } )
			layer.p_SaveMePopupGUI.animation.AddClip( new AnimationClip(), clip );
		// The second rescue tap on the new offer adds no further rescue, so rescued is 2 with two
		// counter copies; closing leaves one.
		CloudSaveController.GetPlayerNetworkData().saveData.cherry = 7;
		Offer();
		offer = s.transform.parent.GetComponentsInChildren<SaveMePopupGUI>().Last();
		Player.Run( 10, 0.5f );
		Tap( offer, "Btn_Rescue" );
		Player.Run( 50, 0.5f );
		Tap( offer, "Btn_Rescue" );
		Player.Run( 50, 0.5f );
		Assert.True( rescued == 2 && counting() == 2 );
		layer.CloseSaveMePopupGUI();
		Player.Step();
		Assert.True( offer == null && counting() == 1 );
	}
}
