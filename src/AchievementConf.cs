/// <summary>
/// Settings of one achievement: the character it rewards.
/// </summary>
public class AchievementConf
{
	public eAchievement id;
	public int rewardPacman;
}
