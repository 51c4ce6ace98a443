/// <summary>
/// State of the game's sounds.
/// </summary>
public class SndFacade
{
	/// <summary>
	/// True once the sounds are loaded and the menus may go on.
	/// </summary>
	public static bool isFinished = true;
}
