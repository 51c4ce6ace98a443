/// <summary>
/// The achievements: one for each episode's boss and one for each episode's goal.
/// </summary>
public enum eAchievement
{
	none,
	boss_episode_1, boss_episode_2, boss_episode_3, boss_episode_4,
	boss_episode_5, boss_episode_6, boss_episode_7, boss_episode_8,
	goal_episode_1, goal_episode_2, goal_episode_3, goal_episode_4,
	goal_episode_5, goal_episode_6, goal_episode_7, goal_episode_8
}
