using UnityEngine;

/// <summary>
/// A firework burst: its particle system and animation. Fireworks of type 0 and 1 take turns on
/// the level-completed popup.
/// </summary>
public class Firework : MonoBehaviour
{
	public int type;

	public bool IsPlayed;

	public void Play()
	{
		ParticleSystem particles = GetComponent<ParticleSystem>();
		if( particles != null )
			particles.Play();
		if( animation != null )
			animation.Play();
	} // end Play()

	public void StartAnim()
	{
		IsPlayed = true;
		Play();
	} // end StartAnim()
}
