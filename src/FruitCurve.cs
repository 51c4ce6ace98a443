using UnityEngine;
using System.Collections.Generic;
using Unitilities.Math;

public class FruitCurve : MonoBehaviour 
{
 		public List<Transform> cPs;
	
	public float stepSize ;

	/// <summary>
	/// Called by the Unity editor for drawing. It does not run in player builds.
	/// </summary>
	void OnDrawGizmos ()
    {
	}

}
