/*
 * Turns an episode into its boss or goal achievement id by offsetting from the first id of each
 * run. It finds an id's settings by a linear search of the static list, which pairs each of the
 * sixteen ids with the character number it rewards.
 */
using System.Collections.Generic;

/// <summary>
/// The achievements of beating an episode's boss and reaching its goal, and their rewards.
/// </summary>
public class AchievementController
{
	/// <summary>
	/// The achievements' settings, shipped with the game: the character each one rewards.
	/// </summary>
	public static List<AchievementConf> achievements = new List<AchievementConf>
	{
		new AchievementConf { id = eAchievement.boss_episode_1, rewardPacman = (int)Master.CharacterType.Glowman },
		new AchievementConf { id = eAchievement.boss_episode_2, rewardPacman = (int)Master.CharacterType.Pookaloo },
		new AchievementConf { id = eAchievement.boss_episode_3, rewardPacman = (int)Master.CharacterType.Blokka },
		new AchievementConf { id = eAchievement.boss_episode_4, rewardPacman = (int)Master.CharacterType.Glowman },
		new AchievementConf { id = eAchievement.boss_episode_5, rewardPacman = (int)Master.CharacterType.Pookaloo },
		new AchievementConf { id = eAchievement.boss_episode_6, rewardPacman = (int)Master.CharacterType.Blokka },
		new AchievementConf { id = eAchievement.boss_episode_7, rewardPacman = (int)Master.CharacterType.Glowman },
		new AchievementConf { id = eAchievement.boss_episode_8, rewardPacman = (int)Master.CharacterType.Pookaloo },
		new AchievementConf { id = eAchievement.goal_episode_1, rewardPacman = (int)Master.CharacterType.Pookaloo },
		new AchievementConf { id = eAchievement.goal_episode_2, rewardPacman = (int)Master.CharacterType.Blokka },
		new AchievementConf { id = eAchievement.goal_episode_3, rewardPacman = (int)Master.CharacterType.Glowman },
		new AchievementConf { id = eAchievement.goal_episode_4, rewardPacman = (int)Master.CharacterType.Pookaloo },
		new AchievementConf { id = eAchievement.goal_episode_5, rewardPacman = (int)Master.CharacterType.Blokka },
		new AchievementConf { id = eAchievement.goal_episode_6, rewardPacman = (int)Master.CharacterType.Glowman },
		new AchievementConf { id = eAchievement.goal_episode_7, rewardPacman = (int)Master.CharacterType.Pookaloo },
		new AchievementConf { id = eAchievement.goal_episode_8, rewardPacman = (int)Master.CharacterType.Blokka }
	};

	/// <summary>
	/// Relies on ToInt counting episodes from 1 and on the boss_episode_ ids being consecutive:
	/// ToInt 3 gives boss_episode_1 + 2, which is boss_episode_3. No range is checked, so an
	/// episode past the eighth yields an id with no entry in achievements.
	/// </summary>
	public static eAchievement GetBossAchievementIdByEpisodeId( Episode.eID episode )
	{
		return (eAchievement)( (int)eAchievement.boss_episode_1 + episode.ToInt() - 1 );
	}

	/// <summary>
	/// The same offset over the goal_episode_ ids, so ToInt 1 gives goal_episode_1 itself.
	/// </summary>
	public static eAchievement GetGoalAchievementIdByEpisodeId( Episode.eID episode )
	{
		return (eAchievement)( (int)eAchievement.goal_episode_1 + episode.ToInt() - 1 );
	}

	public static AchievementConf GetAchievementConfById( eAchievement id )
	{
		// If ids repeat, the first matching entry wins. An unknown id gives Find's default value
		// rather than an error.
		return achievements.Find( a => a.id == id );
	}
}
