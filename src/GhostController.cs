using UnityEngine;

/// <summary>
/// A ghost on the map; it shows only in the episodes it belongs to.
/// </summary>
public class GhostController : MonoBehaviour
{
	public void EnableGhost( bool state )
	{
		gameObject.SetActive( state );
	} // end EnableGhost()
}
