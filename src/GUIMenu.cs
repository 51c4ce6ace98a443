/// <summary>
/// Base of the full-screen menus.
/// </summary>
public class GUIMenu : GUIPopup
{
}
