/// <summary>
/// The store popup.
/// </summary>
public class IAPScreenGUI : GUIPopup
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
