/// <summary>
/// A sound file the game plays, by name.
/// </summary>
public class AudioFile
{
}
