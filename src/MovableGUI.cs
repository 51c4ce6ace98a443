using UnityEngine;
using System.Collections;

/// <summary>
/// Slides GUI parts into place.
/// </summary>
public class MovableGUI
{
	public const float SHOW_TIME = 0.3f;

	/// <summary>
	/// Moves the part to its local target over SHOW_TIME seconds.
	/// </summary>
	public static IEnumerator ShowUpdate( GameObject go, Vector3 target )
	{
		Vector3 start = go.transform.localPosition;
		for( float t = 0; t < 1.0f; t += Time.deltaTime / SHOW_TIME )
		{
			go.transform.localPosition = Vector3.Lerp( start, target, t );
			yield return null;
		}
		go.transform.localPosition = target;
	} // end ShowUpdate()
}
