/// <summary>
/// Opens addresses outside the game.
/// </summary>
public class ExternalActivityManager
{
	public static ExternalActivityManager Instance = new ExternalActivityManager();

	public void OpenURL( string url )
	{
		UnityEngine.Application.OpenURL( url );
	} // end OpenURL()
}
