using UnityEngine;

/// <summary>
/// Tells whether an object is near enough to the game camera to be seen.
/// </summary>
public class ObjectPopManager : MonoBehaviour
{
	public static ObjectPopManager Instance;

	public Camera gameCamera;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// True when the object lies within distance of the camera (or when there is no camera).
	/// </summary>
	public bool CheckAbleCanSee( GameObject go, float distance )
	{
		if( gameCamera == null )
			return true;
		return Vector3.Distance( gameCamera.transform.position, go.transform.position ) <= distance;
	} // end CheckAbleCanSee()
}
