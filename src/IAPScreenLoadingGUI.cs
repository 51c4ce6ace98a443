/// <summary>
/// Shown while the store loads.
/// </summary>
public class IAPScreenLoadingGUI : GUIPopup
{
	public void Init()
	{
		StartCoroutine( FadeIn( null, null ) );
	}
}
