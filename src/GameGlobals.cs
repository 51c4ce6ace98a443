/// <summary>
/// Flags that carry over from one scene to the next.
/// </summary>
public class GameGlobals
{
	/// <summary>
	/// Set when a level is restarted, so the map is skipped on the way back to it.
	/// </summary>
	public static bool IsSkipMap;
}
