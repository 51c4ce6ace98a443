/// <summary>
/// A level's mission: an extra task the player may complete for a star.
/// </summary>
[System.Serializable]
public class LevelMission
{
	public enum eLevelMission
	{
	}
}
