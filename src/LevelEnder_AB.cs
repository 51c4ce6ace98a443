using UnityEngine;

/// <summary>
/// Ends the level being played on the player's request.
/// </summary>
public class LevelEnder_AB : MonoBehaviour
{
	public static LevelEnder_AB Instance;

	public PopupLayer popupLayer;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Stops the level and shows it failed.
	/// </summary>
	public void FailLevel()
	{
		Master.simulationState = Master.SimulationState.Finished;
		Results results = new Results();
		results.LevelSaveData = Data.Instance.challengedLevel;
		popupLayer.ShowLevelFailedTextGUI( results );
	} // end FailLevel()

	/// <summary>
	/// Stops the level and loads it again.
	/// </summary>
	public void FailAndReloadLevel()
	{
		Master.simulationState = Master.SimulationState.Finished;
		PersistentSingleton<GameController>.Instance.UnloadLevel();
		PersistentSingleton<GameController>.Instance.LoadLevel( Data.Instance.challengedLevel.id );
	} // end FailAndReloadLevel()
}
