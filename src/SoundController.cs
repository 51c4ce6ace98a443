using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the menu and popup sounds, one audio source per sound. Clips are loaded from Resources
/// under "Sounds/".
/// </summary>
public class SoundController : MonoBehaviour
{
	Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	AudioSource Source( string clipName )
	{
		AudioSource source;
		if( !sources.TryGetValue( clipName, out source ) )
		{
			source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.clip = (AudioClip)Resources.Load( "Sounds/" + clipName, typeof( AudioClip ) );
			sources[clipName] = source;
		}
		return source;
	} // end Source()

	public void Play( string clipName )
	{
		Source( clipName ).Play();
	} // end Play()

	public void PlayButtonClick() { Play( "button_click" ); }
	public void PlayHurt() { Play( "hurt" ); }
	public void PlayStarGrow() { Play( "star_grow" ); }
	public void PlayStarShine() { Play( "star_shine" ); }
	public void PlayStarHit() { Play( "star_hit" ); }
	public void PlayStarHit2() { Play( "star_hit2" ); }
	public void PlayPacEat() { Play( "pac_eat" ); }
	public void PlayPacDead() { Play( "pac_dead" ); }
	public void PlayGhostStart() { Play( "ghost_start" ); }

	public void StopPowerFade()
	{
		Source( "power_fade" ).Stop();
	} // end StopPowerFade()
}
