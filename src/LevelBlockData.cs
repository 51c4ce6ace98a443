/// <summary>
/// Block indexes stored in a level's data, one row of them.
/// </summary>
public class LevelBlockData
{
	public int[] row0;
}
