using UnityEngine;

/// <summary>
/// Plays the animations of a group of banner parts, started by message.
/// </summary>
public class ANMootComponent : MonoBehaviour
{
	public int startedAnimation = -1;

	/// <summary>
	/// Plays the animation clip of that index.
	/// </summary>
	void StartAnimation( int index )
	{
		startedAnimation = index;
		Animation anim = GetComponent<Animation>();
		if( anim != null && index < anim.clips.Count )
			anim.Play( anim.clips[index].name );
	} // end StartAnimation()
}
