using UnityEngine;
using System.Collections.Generic;
using Unitilities.Math;

public class FruitCurve : MonoBehaviour 
{
 		public List<Transform> cPs;
	
	public float stepSize ;

	/// <summary>
	/// Lays the control points evenly on the line from start to end.
	/// </summary>
	public void SetFruitCurve( Vector3 start, Vector3 end )
	{
		for( int i = 0; i < cPs.Count; i++ )
			cPs[i].position = Vector3.Lerp( start, end, cPs.Count > 1 ? (float)i / ( cPs.Count - 1 ) : 0.0f );
	}

	/// <summary>
	/// Called by the Unity editor for drawing. It does not run in player builds.
	/// </summary>
	void OnDrawGizmos ()
    {
	}

}
