/// <summary>
/// The map screen, at the bottom of the GUI stack while the map is shown.
/// </summary>
public class MapGUI : GUIMenu
{
	void Awake()
	{
		GetGUIStackManager().Insert( 0, this );
	}
}
