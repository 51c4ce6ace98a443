using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns the small effects of the GUI screens.
/// </summary>
public class EffectsController : MonoBehaviour
{
	public GameObject p_picker;

	public List<Vector3> pickers = new List<Vector3>();

	/// <summary>
	/// Shows a pickup flash at a position.
	/// </summary>
	public void AddPicker( Vector3 position )
	{
		pickers.Add( position );
		if( p_picker != null )
			Instantiate( p_picker, position, Quaternion.identity );
	} // end AddPicker()
}
