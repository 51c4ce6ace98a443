/// <summary>
/// A tutorial page; its start button is locked until the tutorial lets the player go on.
/// </summary>
public class TutorialGUI : GUIPopup
{
	public void Init( int tutId )
	{
		StartCoroutine( FadeIn( null, null ) );
	}

	public Button btn_start;

	public void EnableStartButton()
	{
		if( btn_start != null )
			btn_start.SetState( Button.eState.OFF );
	}
}
