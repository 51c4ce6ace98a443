/// <summary>
/// The popup that sends cherries to friends.
/// </summary>
public class GiveCherryGUI : GUIPopup
{
	public void Init()
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
