using System.Collections.Generic;

/// <summary>
/// The characters the player owns and can choose from.
/// </summary>
public class PacmanManager
{
	public static PacmanManager Instance = new PacmanManager();

	public List<int> managedPacmans = new List<int>();

	public void AddPacmanToManageById( int pacmanId )
	{
		if( !managedPacmans.Contains( pacmanId ) )
			managedPacmans.Add( pacmanId );
	} // end AddPacmanToManageById()
}
