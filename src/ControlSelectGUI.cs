/// <summary>
/// The popup where the player picks tilt or touch controls.
/// </summary>
public class ControlSelectGUI : GUIPopup
{
	public void Init()
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
