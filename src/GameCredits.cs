using System.Collections.Generic;

/// <summary>
/// Game credits.
/// </summary>
public class GameCredits
{
	/// <summary>
	/// title has no accessor here. Names stays public and can be changed after construction.
	/// </summary>
	private string title;
	public List<string> Names;

	/// <summary>
	/// Initializes a new instance of the <see cref="GameCredits"/> class.
	/// </summary>
	/// <param name='_title'>
	/// Title.
	/// </param>
	/// <param name='names'>
	/// Names.
	/// </param>
	public GameCredits (string _title, List<string> names)
    {
    }
}
