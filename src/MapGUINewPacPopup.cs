/// <summary>
/// Shows the new character a boss or goal level rewards.
/// </summary>
public class MapGUINewPacPopup : GUIPopup
{
	public void Init( MapLevelGUI mlg )
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
