/// <summary>
/// The about popup: the game's version and credits.
/// </summary>
public class AboutGUI : GUIPopup
{
	public void Init()
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
