/// <summary>
/// The inbox of gifts and requests from friends.
/// </summary>
public class InboxGUI : GUIPopup
{
	public void Init()
	{
		StartCoroutine( FadeIn( null, null ) );
	}

	public void Refresh()
	{
		RefreshLocalization();
	}
}
