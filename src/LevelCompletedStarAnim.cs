using UnityEngine;
using System.Collections;

/// <summary>
/// One of the small stars of the level-completed popup: it grows in, then shines.
/// </summary>
public class LevelCompletedStarAnim : MonoBehaviour
{
	public const float UPDATE_TIME = 0.05f;
	public const float UPDATE_TIME_FACTOR_1 = 10.0f;
	public const float ANIM_SHINING_DELAY = 0.2f;
	public const float ANIM_SHINING_TIME = 0.5f;

	public PackedSprite sprite;

	/// <summary>
	/// Plays the star's animation row; with grow set it starts from nothing and grows to full
	/// size first.
	/// </summary>
	public IEnumerator PlayAnim( int row, bool grow )
	{
		if( sprite != null )
			sprite.PlayAnim( row, false );
		if( grow )
		{
			for( float t = 0; t < 1.0f; t += Time.deltaTime / ( UPDATE_TIME * UPDATE_TIME_FACTOR_1 ) )
			{
				transform.localScale = Vector3.one * t;
				yield return null;
			}
			transform.localScale = Vector3.one;
		}
	} // end PlayAnim()

	public void Destroy()
	{
		Destroy( gameObject );
	} // end Destroy()
}
