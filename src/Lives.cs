/// <summary>
/// The lives timer: when a life was last lost and what happened to the lives last.
/// </summary>
public class Lives
{
	public enum LivesState
	{
		NONE,
		LOSE,
		START
	}

	public static LivesState state = LivesState.NONE;
	public static System.DateTime ssLastTime;

	/// <summary>
	/// The current time, by which the lives come back.
	/// </summary>
	public static System.DateTime trueTime
	{
		get { return System.DateTime.Now; }
	}
}
