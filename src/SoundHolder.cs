using UnityEngine;

/// <summary>
/// Holds the clips the level end screens play, set in the inspector.
/// </summary>
public class SoundHolder : MonoBehaviour
{
	public static SoundHolder Instance;

	public AudioClip clip_pacjump;
	public AudioClip clip_levelhurt;
	public int samplesPerSecond = 44100;

	void Awake()
	{
		Instance = this;
	}
}
