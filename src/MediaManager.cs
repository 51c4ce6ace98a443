using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the level's sound effects through a pool of audio sources. Clips are loaded from
/// Resources under "Sounds/".
/// </summary>
public class MediaManager : MonoBehaviour
{
	public static MediaManager Instance;

	public bool enableSound = true;
	public bool enableSoundEffect = true;

	/// <summary>
	/// The pool of effect sources; the first one is the shared effect source whose volume the
	/// characters adjust.
	/// </summary>
	public List<AudioSource> soundEffectAudioSources = new List<AudioSource>();

	/// <summary>
	/// The sources by the index PlayFX returned.
	/// </summary>
	public Dictionary<int, AudioSource> audioSources = new Dictionary<int, AudioSource>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Plays the named effect on the first free source of the pool (a new one when all are busy)
	/// and returns that source's index.
	/// </summary>
	public int PlayFX( string name )
	{
		int index = soundEffectAudioSources.FindIndex( s => !s.isPlaying );
		if( index < 0 )
		{
			index = soundEffectAudioSources.Count;
			soundEffectAudioSources.Add( gameObject.AddComponent<AudioSource>() );
		}

		AudioSource aso = soundEffectAudioSources[index];
		aso.clip = (AudioClip)Resources.Load( "Sounds/" + name, typeof( AudioClip ) );
		aso.pitch = 1;
		if( enableSound && enableSoundEffect )
			aso.Play();
		audioSources[index] = aso;
		return index;
	} // end PlayFX()
}
