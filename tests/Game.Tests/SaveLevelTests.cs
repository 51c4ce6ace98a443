/*
 * Tests how levels are saved to a map server run in-process for each test. Save() and Fetch() read
 * their callback results as soon as the call returns, so they rely on both requests finishing
 * their callbacks before returning. Each check runs inside WithServer, which starts a fresh server
 * and points MAP_SERVER_URL at it. The server then hands out ids from 1 in creation order.
 * Scene.Reset() opens every test so that scene state left by an earlier test does not leak into
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// LevelSaveData.SaveToServer sends the level to the level server stand-in, started in-process
/// on a free loopback port; the setting MAP_SERVER_URL points the game's client at it.
/// </summary>
[Collection( "Player" )]
public class SaveLevelTests
{
	/// <summary>
	/// Builds an unsaved level (id -1) whose map index 7 shows up in every expected callback
	/// string.
	/// </summary>
	static LevelSaveData NewLevel( string name )
	{
		LevelSaveData lsd = new LevelSaveData();
		lsd.id = -1;
		lsd.mapIndex = 7;
		lsd.name = name;
		lsd.data = "1,1,0";
		lsd.creatorId = "me";
		lsd.timeLimit = 30;
		lsd.rated = new Dictionary<string, int> { { "me", 5 }, { "you", 3 } };
		return lsd;
	}

	/// <summary>
	/// Saves the level and returns what the callback got ("true 7"), with the popup shown, if any.
	/// </summary>
	static string Save( LevelSaveData lsd )
	{
		// Cleared first, so any popup text in the result comes from this save alone.
		P31RestKit.PopupManager.lastMessage = null;
		// Stays as "no callback" if SaveToServer returns without calling back.
		string result = "no callback";
		lsd.SaveToServer( ( ok, mapIndex ) => result = ( ok ? "true " : "false " ) + mapIndex );
		return result + ( P31RestKit.PopupManager.lastMessage == null ? "" : " | " + P31RestKit.PopupManager.lastMessage );
	}

	static Hashtable Fetch( int id )
	{
		Hashtable map = null;
		// The error callback is ignored, so a missing map or a failed request makes this return
		// null.
		HttpConnector.GetMapData( new P31RestKit.GetMapDataRequest( -1, -1, id ), list => map = (Hashtable)list[0], ( s, e ) => { } );
		return map;
	}

	/// <summary>
	/// Runs the check with a fresh server stand-in, MAP_SERVER_URL pointing at it, and restores the
	/// setting afterwards.
	/// </summary>
	static void WithServer( Action<MapServer.Server> check )
	{
		string before = Environment.GetEnvironmentVariable( "MAP_SERVER_URL" );
		// Port 0 asks for any free port; disposing the server at the end of the block stops it.
		using( MapServer.Server server = new MapServer.Server( 0 ) )
		{
			Environment.SetEnvironmentVariable( "MAP_SERVER_URL", server.Url );
			try
			{
				check( server );
			}
			finally
			{
				// Runs even if an assertion throws, so later tests see the original setting.
				Environment.SetEnvironmentVariable( "MAP_SERVER_URL", before );
			}
		}
	}

	[Fact]
	public void NewLevelIsCreatedThenItsRatingsArePosted()
	{
		Scene.Reset();
		WithServer( server =>
		{
			Assert.Equal( "true 7", Save( NewLevel( "First" ) ) );
			Assert.Equal( "true 7", Save( NewLevel( "Second" ) ) );

			// Id 2 belongs to the second level created, because ids follow creation order.
			Hashtable map = Fetch( 2 );
			Assert.Equal( "Second", map["name"] );
			Assert.Equal( "1,1,0", map["data"] );
			Assert.Equal( "me", map["ownerId"] );
			Hashtable ratings = (Hashtable)map["ratings"];
			Assert.Equal( 2, ratings.Count );
			Assert.Equal( 5, ratings["me"] );
			Assert.Equal( 3, ratings["you"] );
			Assert.Equal( "First", Fetch( 1 )["name"] );
		} );
	}

	[Fact]
	public void ExistingLevelIsUpdatedAndKeepsItsRatings()
	{
		Scene.Reset();
		WithServer( server =>
		{
			LevelSaveData lsd = NewLevel( "Before" );
			Save( lsd );
			// Setting the id given by the first save turns the next save into an update of that
			// map.
			lsd.id = 1;
			lsd.name = "After";
			lsd.timeLimit = 45;

			Assert.Equal( "true 7", Save( lsd ) );

			Hashtable map = Fetch( 1 );
			Assert.Equal( "After", map["name"] );
			Assert.Equal( 45, map["timeLimit"] );
			Assert.Equal( 5, ( (Hashtable)map["ratings"] )["me"] );
		} );
	}

	[Fact]
	public void FailuresGiveFalseAndShowThePopup()
	{
		Scene.Reset();
		WithServer( server =>
		{
			LevelSaveData empty = NewLevel( "Empty" );
			// A level without data is refused with the "not registered" popup.
			empty.data = null;
			Assert.Equal( "false 7 | Level is not registered.", Save( empty ) );

			LevelSaveData unknown = NewLevel( "Unknown" );
			unknown.id = 42;
			Assert.Equal( "false 7 | Map 42 not found.", Save( unknown ) );
			// Neither failed save created a map.
			Assert.Null( Fetch( 1 ) );
		} );

		string url = null;
		WithServer( server => url = server.Url ); // the server has stopped again
		string before = Environment.GetEnvironmentVariable( "MAP_SERVER_URL" );
		// Points the client at the stopped server's address, so every request fails.
		Environment.SetEnvironmentVariable( "MAP_SERVER_URL", url );
		try
		{
			LevelSaveData existing = NewLevel( "Existing" );
			existing.id = 3;
			// Only the prefix is checked, since the connection error text can vary.
			Assert.Matches( @"^false 7 \| .+", Save( NewLevel( "New" ) ) );
			Assert.Matches( @"^false 7 \| .+", Save( existing ) );
		}
		finally
		{
			Environment.SetEnvironmentVariable( "MAP_SERVER_URL", before );
		}
	}

	[Fact]
	public void MissionEpisodeTakesTheEditorsTimeLimit()
	{
		Scene.Reset();
		// The mission save is expected to store this 90 instead of the level's own 30.
		Scene.Make<MissionTaskTimeLimiter>( "Editor" ).timeLimit = 90;
		Player.Step( 0.02f );
		WithServer( server =>
		{
			LevelSaveData mission = NewLevel( "Mission" );
			mission.episodeId = Episode.eID.Mission;
			Save( mission );
			LevelSaveData other = NewLevel( "Other" );
			other.episodeId = Episode.eID.episode_1;
			// Set only after the mission save, so only the second map is expected to carry
			// isPrologue.
			Data.Instance.challengedLevel = new LevelSaveData { isPrologue = true };
			Save( other );

			Assert.Equal( 90, Fetch( 1 )["timeLimit"] );
			Assert.Null( Fetch( 1 )["isPrologue"] );
			Assert.Equal( 30, Fetch( 2 )["timeLimit"] );
			Assert.Equal( 1, Fetch( 2 )["isPrologue"] );
		} );
	}

	[Fact]
	public void LoadHashtableLogsTheCameraForAdminsOnly()
	{
		Scene.Reset();
		List<string> log = new List<string>();
		Action<string> before = Debug.log;
		// Captures log lines; the finally block puts the old logger back.
		Debug.log = log.Add;
		try
		{
			LevelSaveData lsd = NewLevel( "Camera" );
			lsd.camX = 1.5f;
			lsd.camOy = 4;
			lsd.LoadHashtable( new Hashtable() );
			Assert.Empty( log );

			Data.Instance.SettingsStateManager.SettingsState.myadmin = true;
			lsd.LoadHashtable( new Hashtable() );
			// Only camX and camOy were set, so camY and camOx are logged at their default of 0.
			Assert.Equal( new[] { "Error: camX : 1.5", "Error: camY : 0", "Error: camOx : 0", "Error: camOy : 4" }, log );
		}
		finally
		{
			Debug.log = before;
		}
	}
}
