/// <summary>
/// The options popup: sound, music and controls.
/// </summary>
public class OptionsGUI : GUIPopup
{
	public void Init()
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
