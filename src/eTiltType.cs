/// <summary>
/// How the player tilts the maze.
/// </summary>
public enum eTiltType
{
	gyroscope
}
