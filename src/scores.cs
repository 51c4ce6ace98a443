/// <summary>
/// Formats the scores of the friends list.
/// </summary>
public class scores
{
	/// <summary>
	/// A friend's time on the level, in seconds with two decimals in the current language.
	/// </summary>
	public static string PrepareFriendScore( SocialLevelScore score )
	{
		return score.Time.ToString( "F2" );
	}
}
