using UnityEngine;

/// <summary>
/// Draws the laser's ray: a line from the laser along its direction, as wide as the laser's line.
/// </summary>
public class LaserLineScaler : MonoBehaviour
{
	public float width;

	GameObject ray;

	public void SetWidth( float width )
	{
		this.width = width;
	} // end SetWidth()

	/// <summary>
	/// Replaces the ray with a new one from origin along direction.
	/// </summary>
	public GameObject CreateRay( Vector3 origin, Vector3 direction, GameObject owner )
	{
		if( ray != null )
			Destroy( ray );
		ray = new GameObject( "Ray" );
		ray.transform.position = origin;
		LineRenderer line = ray.AddComponent<LineRenderer>();
		line.SetWidth( width, width );
		line.SetPosition( 0, origin );
		line.SetPosition( 1, origin + direction );
		return ray;
	} // end CreateRay()
}
