/// <summary>
/// State of the home menu.
/// </summary>
public class HomeMenuController
{
	/// <summary>
	/// True while the home (top) menu is shown.
	/// </summary>
	public static bool isTopMenu;
}
