using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds what a Unity scene or prefab would hold, for the tests: a fresh scene and game state,
/// objects with components, and a level started through the game's own start, GameMode.Init.
/// </summary>
public static class Scene
{
	public static void Reset()
	{
		Player.Reset();
		Data.Instance = new Data();
		MediaManager.Instance = null;
		Master.simulationState = Master.SimulationState.Stopped;
		BackButtonManager.Instance = new BackButtonManager();
		JFFAnalytics.Instance = new JFFAnalytics();
		GUILayer.GetGUIStackManager().Clear();
	}

	public static T Make<T>( string name, Vector3 position = default( Vector3 ) ) where T : Component
	{
		GameObject go = new GameObject( name );
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	public static T Child<T>( Component parent, string name ) where T : Component
	{
		return Example.Child<T>( parent.gameObject, name );
	}

	/// <summary>
	/// A level of the given size holding the elements, started through GameMode.Init.
	/// </summary>
	public static GameMode StartLevel( LevelSaveData lsd, int width, int height, params LevelElement[] elements )
	{
		Level level = Make<Level>( "Level" );
		level.width = width;
		level.height = height;
		level.elements = new List<LevelElement>( elements );
		GameMode gameMode = Make<GameMode>( "GameMode" );
		gameMode.Init( lsd );
		return gameMode;
	}

	public static POINTER_INFO Pointer( POINTER_INFO.INPUT_EVENT evt )
	{
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		return ptr;
	}
}
