using UnityEngine;

/// <summary>
/// A map tile whose colour fades to grey by its saturation.
/// </summary>
public class VertexColorer : MonoBehaviour
{
	public float InitialY;
	public float saturation = 1.0f;

	void Awake()
	{
		InitialY = transform.position.y;
	}

	public void SetSaturation( float value )
	{
		saturation = value;
	} // end SetSaturation()
}
