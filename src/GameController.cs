using UnityEngine;

/// <summary>
/// Moves the game between its scenes: the map and the level being played.
/// </summary>
public class GameController : MonoBehaviour
{
	public const string MAP_SCENE = "MapScene";
	public const string GAME_SCENE = "GameScene";

	public void LoadMap()
	{
		LoadScene( MAP_SCENE );
	} // end LoadMap()

	public void LoadLevel( int levelId )
	{
		DataHolder.Data.last_level_id = levelId;
		LoadScene( GAME_SCENE );
	} // end LoadLevel()

	public void UnloadLevel()
	{
		Master.simulationState = Master.SimulationState.Stopped;
	} // end UnloadLevel()

	public void RestartLevel()
	{
		UnloadLevel();
		LoadLevel( DataHolder.Data.last_level_id );
	} // end RestartLevel()

	public void ContinueLevel()
	{
		UnloadLevel();
		LoadLevel( DataHolder.Data.last_level_id + 1 );
	} // end ContinueLevel()

	public void SetGUIProperties()
	{
	} // end SetGUIProperties()

	void LoadScene( string scene )
	{
		PersistentSingleton<SceneStateController>.Instance.previousScene = Application.loadedLevelName;
		Application.LoadLevel( scene );
	} // end LoadScene()
}
