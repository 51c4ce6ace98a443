using System.Collections.Generic;

/// <summary>
/// The achievements of beating an episode's boss and reaching its goal, and their rewards.
/// </summary>
public class AchievementController
{
	/// <summary>
	/// The achievements' settings, from the game's data.
	/// </summary>
	public static List<AchievementConf> achievements = new List<AchievementConf>();

	public static eAchievement GetBossAchievementIdByEpisodeId( Episode.eID episode )
	{
		return (eAchievement)( (int)eAchievement.boss_episode_1 + episode.ToInt() - 1 );
	}

	public static eAchievement GetGoalAchievementIdByEpisodeId( Episode.eID episode )
	{
		return (eAchievement)( (int)eAchievement.goal_episode_1 + episode.ToInt() - 1 );
	}

	public static AchievementConf GetAchievementConfById( eAchievement id )
	{
		return achievements.Find( a => a.id == id );
	}
}
