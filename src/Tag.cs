/// <summary>
/// Names of the project's tags.
/// </summary>
public class Tag
{
	public const string Ground = "Ground";
	public const string Pipette = "Pipette";
}
