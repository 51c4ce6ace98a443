using UnityEngine;

/// <summary>
/// A character jumping across the level-completed screen, timed to the music.
/// </summary>
public class CharacterMove : MonoBehaviour
{
	public float scale = 1.0f;
	public int samplesPerSecond;

	public void Init( float scale, int samplesPerSecond )
	{
		this.scale = scale;
		this.samplesPerSecond = samplesPerSecond;
	} // end Init()
}
