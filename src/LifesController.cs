/// <summary>
/// Starts and ends the player's lives.
/// </summary>
public class LifesController
{
	/// <summary>
	/// A level starts on one of the player's lives.
	/// </summary>
	public static void OnLiveStart()
	{
		Lives.state = Lives.LivesState.START;
	} // end OnLiveStart()
}
