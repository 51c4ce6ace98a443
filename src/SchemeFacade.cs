/// <summary>
/// Opens other apps of the publisher through their address.
/// </summary>
public class SchemeFacade
{
	public static SchemeFacade Instance = new SchemeFacade();

	public const string MORE_GAMES_URL = "http://moregames.example/";

	public void MoreGameAction( string source )
	{
		UnityEngine.Application.OpenURL( MORE_GAMES_URL + "?from=" + source );
	} // end MoreGameAction()
}
