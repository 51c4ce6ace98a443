/// <summary>
/// Episode numbers that change the rules of a level.
/// </summary>
public class Consts
{
	/// <summary>
	/// The co-op episode: no fruit, and the exit door keeps its fixed label bounds.
	/// </summary>
	public const int COOP_EPISODE_ID = 11;
}
