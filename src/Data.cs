using System.Collections.Generic;

/// <summary>
/// The player's data and the game's shared state: the level being played, settings, lives,
/// coins, episodes and the challenge levels completed.
/// </summary>
public class Data
{
	public const string kChallengeCompleted = "kChallengeCompleted";

	public static Data Instance = new Data();

	public class Settings
	{
		public bool myadmin;
		public float DoorDarkness = 1.0f;
	}

	public class SettingsManager
	{
		public Settings SettingsState = new Settings();
	}

	public class Island
	{
		/// <summary>
		/// Share of the island's levels completed, 0 to 1.
		/// </summary>
		public float progress;
	}

	/// <summary>
	/// The level being played (set by the level's start).
	/// </summary>
	public LevelSaveData challengedLevel;

	public SettingsManager SettingsStateManager = new SettingsManager();

	public List<string> completedLevels = new List<string>();

	public int lives = 5;
	public System.DateTime LastTimeLiveLost;
	public LevelCompletedGUI_ch.eVibration vibration = LevelCompletedGUI_ch.eVibration.enabled;
	public int last_level_id;
	public int coins;
	public bool IsRated;
	public List<Island> islands = new List<Island>();
	public List<Episode> episodes = new List<Episode>();
	public int activeEpisode = 1;

	/// <summary>
	/// The level being loaded is the level being played.
	/// </summary>
	public LevelSaveData LevelSaveData
	{
		get { return challengedLevel; }
	}

	public void AddLevelToCompleted()
	{
		completedLevels.Add( challengedLevel.name );
	} // end AddLevelToCompleted()

	public Episode GetActiveEpisode()
	{
		return episodes[activeEpisode - 1];
	} // end GetActiveEpisode()

	/// <summary>
	/// The active episode can be bought once the player has its cost in coins.
	/// </summary>
	public bool CanUnlockEpisode()
	{
		return coins >= GetActiveEpisode().cost;
	} // end CanUnlockEpisode()
}
